/*
 * Each frame fills a 100000-element color array three ways in turn: assigning a constant,
 * assigning a newly returned Color, and writing fields through a ref parameter.
 */
using UnityEngine;

namespace PelneviaIndustries {
    public class TestColorRefPass : MonoBehaviour
    {
        static int LIST_COUNT = 100000;

        Color[] cList;

        void Start () {
            cList = new Color[LIST_COUNT];
        }

        void Update () {

            for (int i = 0; i < LIST_COUNT; i++) {
                cList [i] = Color.blue;
            }

            for (int i = 0; i < LIST_COUNT; i++) {
                cList [i] = GetColor ();
            }

            for (int i = 0; i < LIST_COUNT; i++) {
                GetColor (ref cList [i]);
            }
        }

        Color GetColor () {
            return new Color (0, 1, 1, 1);
        }

        /// <summary>
        /// The ref overload writes straight into the array element, with no struct copied back by
        /// assignment.
        /// </summary>
        void GetColor (ref Color c) {
            c.r = 0;
            c.g = 0;
            c.b = 1;
            c.a = 1;
        }
    }

}
