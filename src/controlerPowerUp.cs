/*
 * Makes a pickup bob up and down, applies one of three rewards when the player touches it, then
 * hides it and brings it back after a random delay above the newest ground tile. Collecting it
 * sets inJoc to false; Update then schedules one respawn through repozitioneaza, and
 * pozitioneazaPowerUp places it again and resets its bobbing range.
 */
using UnityEngine;

public class controlerPowerUp : MonoBehaviour {
    #region Variables
    //datele obiectului
    Vector2 pozitieInitiala;
    private float maxY;
    private float minY;
    private int directie = 1;
      
    /// <summary>
    /// Stops Update from scheduling more than one respawn while the pickup waits.
    /// </summary>
    bool elibereazaPowerUp = false;

    //referinta spre obiectul grafic
    SpriteRenderer desenatorPowerUp;

    //rasplatt
    public bool inJoc = true;

    #endregion

    #region UnityMethods
    // Use this for initialization
    void Start ()
    {
        // The bob range is 0.5 above and below the start height, e.g. a start y of 2 gives maxY
        // 2.5 and minY 1.5.
        maxY = transform.position.y + .5f;
        minY = maxY - 1f;
        desenatorPowerUp = transform.GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
    void Update()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + directie * 0.05f);
       
        if (transform.position.y > maxY)
        {
            directie = -1;
        }
        if (transform.position.y < minY)
        {
            directie = 1;
        }


        //daca nu esti in joc (daca a aparut obiectul a fost dezactivat
        if (!inJoc && !elibereazaPowerUp)
        {
            repozitioneaza();
        }
    }

    //cand adaug o forta sau un efe
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // The reward depends on the sprite name: flip the camera upside down, push the player
            // up, or add 10 points.
            switch (desenatorPowerUp.sprite.name)
            {
                case "rasplata_1":
                    GameObject.Find("Camera Principala").transform.Rotate(new Vector3(0, 0, 180));
                    break;
                case "rasplata_2":
                    GameObject.Find("Jucator").rigidbody2D.AddForce(Vector2.up * 6000);
                    break;
                case "rasplata_0":
                    GameObject.Find("Camera Principala").GetComponent<controlerScor>().Puncte += 10;
                    break;
            }
            inJoc = false;
            // Moving it 30 units up takes it out of reach until it is placed again.
            transform.position = new Vector2(transform.position.x, transform.position.y + 30);

            //cere claipa
            GameObject.Find("Camera Principala").GetComponent<controlerSunet>().faSunetul("powerup");

        }
    }

    #endregion

    #region CustomMethods
    void repozitioneaza()
    {
        elibereazaPowerUp = true;
        // The integer overload of Random.Range gives a delay of 3 to 9 whole seconds.
        Invoke("pozitioneazaPowerUp", Random.Range(3, 10));
    }
    void pozitioneazaPowerUp()
    {
        inJoc = true;
        elibereazaPowerUp = false;
        GameObject pozNoi = GameObject.Find("Camera Principala").GetComponent<creatorNivel>().pozFaianta;
        
        transform.position = new Vector2(pozNoi.transform.position.x, pozNoi.transform.position.y + 5.5f);

        maxY = transform.position.y + .5f;
        minY = maxY - 1f;
    }
    #endregion
}
