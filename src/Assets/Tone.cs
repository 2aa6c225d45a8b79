/*
 * Holds one timed note event (a time in milliseconds, an on/off flag, and channel, note and
 * velocity numbers) and renders it as one line of text. Its getters are private and serve only the
 * copy constructor, which reads all five values from another Tone. Within the assembly, a Tone's
 * time can then be replaced and its on/off flag flipped without changing the Tone it was copied
 * from.
 */
namespace Assets
{
    class Tone
    {
        private float milliseconds;
        private bool isOn;
        private int channel;
        private int note;
        private int velocity;

        public Tone(float ms, bool isOn, int channel, int note, int velocity) {
            this.milliseconds = ms;
            this.isOn = isOn;
            this.channel = channel;
            this.note = note;
            this.velocity = velocity;
        }

        /// <summary>
        /// The source's private getters are reachable here because the source is the same class.
        /// </summary>
        public Tone(Tone tone) {
            this.milliseconds = tone.GetMilliseconds();
            this.isOn = tone.GetIsOn();
            this.channel = tone.GetChannel();
            this.velocity = tone.GetVelocity();
            this.note = tone.GetNote();
        }

        private float GetMilliseconds() {
            return this.milliseconds;
        }
        private int GetNote()
        {
            return this.note;
        }
        private int GetVelocity()
        {
            return this.velocity;
        }
        private int GetChannel()
        {
            return this.channel;
        }

        private bool GetIsOn()
        {
            return this.isOn;
        }

        /// <summary>
        /// Example: time 250, on, channel 1, note 60, velocity 100 gives "250 On ch=1 n=60 v=100".
        /// </summary>
        public string GetToneInTextForm() {
            if (this.isOn)
            {
                return this.milliseconds + " On ch=" + this.channel + " n=" + this.note + " v=" + this.velocity;
            }
            return this.milliseconds + " Off ch=" + this.channel + " n=" + this.note + " v=" + this.velocity;
        }

        internal void SetNewMsValue(float ms)
        {
            this.milliseconds = ms;
        }

        internal void ChangeIsOn()
        {
            // Toggles rather than sets, so calling it twice restores the original state.
            this.isOn = !this.isOn;
        }
    }
}
