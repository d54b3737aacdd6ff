/*
 * Drives the player's jumps and jump animation from its vertical speed, allowing one extra jump in
 * the air and repeating the jump on landing while the press is still held.
 */
using UnityEngine;

public class controlerJucator : MonoBehaviour {

    #region Variables
    public bool saApasatSare = false;

    bool inAer = false;
    bool aDouaSaritura = true;

    Animator _animator;

    int _stareAnimatie = Animator.StringToHash("stareAnimatie");
    #endregion

    #region UnityMethods
    private void Start()
    {
        _animator = transform.GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        if (!inAer)
        {
            // Leaving the ground is detected from a vertical speed above 0.05 rather than from
            // collisions.
            if (Mathf.Abs(rigidbody2D.velocity.y) > 0.05f)
            {
                _animator.SetInteger(_stareAnimatie, 1);
                inAer = true;
            }
        }

        if (inAer)
        {
            // Landing needs a vertical speed of exactly zero; it refills the double jump and, if
            // the press is still held, jumps again at once.
            if (rigidbody2D.velocity.y == 0)
            {
                _animator.SetInteger(_stareAnimatie, 0);
                inAer = false;
                aDouaSaritura = true;
                if (saApasatSare)
                {
                    sare();
                }
            }
        }
    }

    #endregion

    #region Jump
    public void sare()
    {
        saApasatSare = true;
        if (inAer)
        {
            // In the air only one further jump is allowed until the next landing.
            if (!aDouaSaritura)
            {
                return;
            }
            else
            {
                aDouaSaritura = false;
            }
            
        }

        rigidbody2D.AddForce(Vector2.up * 3000);

        //sa poata fi dat play la sunet
        GameObject.Find("Camera Principala").GetComponent<controlerSunet>().faSunetul("sare");
    }
    #endregion
}
