/*
 * Kills the player on contact with an enemy trigger: the player is flung right and up, loses its
 * collider so it drops through the ground, a blood sprite appears and the death sound plays.
 */
using UnityEngine;

public class controlerInamic : MonoBehaviour {

    #region BehaviourMethods
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GameObject jucator = GameObject.Find("Jucator");

            //se deplaseaza cand e ucis
            jucator.rigidbody2D.AddForce(Vector2.right * 2000);
            jucator.rigidbody2D.AddForce(Vector2.up * 2000);

            //scoate coliziunea
            jucator.collider2D.enabled = false;

            //arata sange
            GameObject.Find("Sange").GetComponent<SpriteRenderer>().enabled = true;

            //cere sunet moarte
            GameObject.Find("Camera Principala").GetComponent<controlerSunet>().faSunetul("moare");
        }
    }
    #endregion
}
