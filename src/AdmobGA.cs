using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

    public class AdmobGA : UnityEngine.MonoBehaviour
    {
        private void Awake()
        {
            if (load == null)
            {
                UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
                load = this;
            }
            else if (load != this)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        void Start()
        {
           
        }

        public static AdmobGA load;
    }
