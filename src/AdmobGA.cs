/*
 * Keeps a single AdmobGA across scene loads: the first instance to wake is stored in load and
 * survives loading, and later instances destroy their own GameObject.
 */
using UnityEngine;

    public class AdmobGA : MonoBehaviour
    {
        private void Awake()
        {
            if (load == null)
            {
                DontDestroyOnLoad(gameObject);
                load = this;
            }
            else if (load != this)
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
           
        }

        public static AdmobGA load;
    }
