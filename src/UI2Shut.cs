/*
 * Shrinks a target over ten frames after a click, then hides it.
 */
using UnityEngine;

public class UI2Shut : MonoBehaviour
{


    public GameObject _target;

    public int m;
    public UI2Shut()
    {

    }

    void Update()
    {

        // A click sets m to 1. Each frame with m from 1 to 10 subtracts (1, 0.6, 0), so the scale
        // drops by (10, 6, 0) in total. At m 11 the target is hidden, and m 12 stops the sequence
        // until the next click.
        if (m >= 1 && m < 11)
        {

            _target.transform.localScale -= new Vector3(1, 0.6f, 0);
            m++;
        }
        else if (m == 11)
        {
            _target.SetActive(false);
            m = 12;

        }
    }



    void OnClick()
    {
        m = 1;
    }


}
