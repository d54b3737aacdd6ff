/*
 * Turns taps, or left mouse clicks when running in the editor, into jump commands for the player:
 * a press starts a jump and a release clears the player's held-jump flag.
 */
using UnityEngine;

public class controlerInput : MonoBehaviour {
    #region Variables
    //referenta spre jucator
    controlerJucator _jucator;

    //detecteaza dispozitiv
    //si comportameanta in consecinta
    bool esteMobil = true;
    #endregion

    #region UnityMethods
    private void Start()
    {
        if (Application.isEditor)
        {
            esteMobil = false;
        }

        _jucator = GameObject.Find("Jucator").GetComponent<controlerJucator>();
    }

    private void Update()
    {
        if (esteMobil)
        {
            // Only the most recent touch is read; with no touches the index becomes -1 and the
            // frame is skipped.
            int nrOfTouches = Input.touchCount;
            nrOfTouches--;
            if (nrOfTouches < 0)
            {
                return;
            }
            if (Input.GetTouch(nrOfTouches).phase == TouchPhase.Began)
            {
                interpreteazaInput(true);
            }

            if (Input.GetTouch(nrOfTouches).phase == TouchPhase.Ended)
            {
                interpreteazaInput(false);
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                interpreteazaInput(true);
            }

            if (Input.GetMouseButtonUp(0))
            {
                interpreteazaInput(false);
            }
        }
    }


    #endregion

    #region CustomMethods
    void interpreteazaInput(bool ainceput)
    {
        //daca a inceput sarituta
        if (ainceput)
        {
            _jucator.sare();
        }
        //altfel
        else
        {
            // Clearing the flag stops controlerJucator from jumping again by itself on the next
            // landing.
            _jucator.saApasatSare = false;
        }
    }

    #endregion
}
