namespace Assets
{
    class Tone
    {
        private float miliseconds;
        private bool isOn;
        private int chanel;
        private int n;
        private int v;

        public Tone(float ms, bool isOn, int ch, int n, int v) {
            this.miliseconds = ms;
            this.isOn = isOn;
            this.chanel = ch;
            this.n = n;
            this.v = v;
        }

        /// <summary>
        /// Copies every field, so calling SetNewMsValue or ChangeIsOn on the copy leaves the source
        /// tone unchanged.
        /// </summary>
        public Tone(Tone tone) {
            this.miliseconds = tone.GetMiliseconds();
            this.isOn = tone.GetIsOn();
            this.chanel = tone.GetChanel();
            this.v = tone.GetV();
            this.n = tone.GetN();
        }

        private float GetMiliseconds() {
            return this.miliseconds;
        }
        private int GetN()
        {
            return this.n;
        }
        private int GetV()
        {
            return this.v;
        }
        private int GetChanel()
        {
            return this.chanel;
        }

        private bool GetIsOn()
        {
            return this.isOn;
        }

        /// <summary>
        /// Only the On/Off word differs between branches. For example, (250.5, true, 1, 60, 100)
        /// gives "250.5 On ch=1 n=60 v=100".
        /// </summary>
        public string GetToneInTextForm() {
            if (this.isOn)
            {
                return this.miliseconds + " On ch=" + this.chanel + " n=" + this.n + " v=" + this.v;
            }
            return this.miliseconds + " Off ch=" + this.chanel + " n=" + this.n + " v=" + this.v;
        }

        internal void SetNewMsValue(float ms)
        {
            this.miliseconds = ms;
        }

        internal void ChangeIsOn()
        {
            this.isOn = !this.isOn;
        }
    }
}
