/*
 * Holds the state of one run: whether it has started, elapsed game time, and a turbo stock taken
 * from Profile. Turbo spends one charge, raises OnTurbo and opens a five-second window in which
 * TurboMode is true and CanTurbo refuses another use.
 */
using System;





using UnityEngine;



namespace MyGamePlayNameSpace
 {
    public class MyGamePlay
    {
       public enum StartedModes
       {
           NotStarted,
           Started
       }

        public event Action OnTurbo;

        private DateTime _turboActivatationTime;
        public int TurboCount { get; set; }
        public float GameTime { get; set; }
        public StartedModes Started { get; private set; }
        public bool TurboMode
        {
            get
            {
               // Measured on the wall clock, so a timeScale of 0 during a pause does not stop the
               // window.
               return DateTime.Now.Subtract(_turboActivatationTime).TotalSeconds < 5;
            }
        }

        public MyGamePlay()
        {
            TurboCount = Profile.TurboCount;
            // Set one minute in the past so TurboMode starts false.
            _turboActivatationTime = DateTime.Now.Subtract(new System.TimeSpan(0, 1, 0));
            Started = StartedModes.NotStarted;
        }

        public  void Turbo()
        {
            if (!CanTurbo())
                return;

            TurboCount--;
            if (OnTurbo != null)
            {
                OnTurbo();
            }
           
            _turboActivatationTime = DateTime.Now;
        }

        public bool CanTurbo()
        {
            return !TurboMode && TurboCount > 0;
        }

        public void Start()
        {
            Started = StartedModes.Started;
            GameTime = 0;
        }
    }
}
