namespace MELSAVIA.UI.Procedures.TestWizard {
    /// <summary>
    /// The three pages fill the first six fields. The rest are outputs of Calculate and stay zero
    /// until it runs.
    /// </summary>
    public class RoiData {
        public int StyleIdx;
        public int TeethCount;
        public int R1;
        public int R2;
        public double PulsesPerLiter;
        public TurningDirection Direction;

        public int WidHgh;
        public int CxCy;
        public int R3;
        public int P1;
        public int P2;
        public int N;
        public double Q;

        public RoiData() {
            TeethCount = 1;
            R1 = 30;
            R2 = 80;
            PulsesPerLiter = 36;
        }

        /// <summary>
        /// The mask is square and centred. For example, R2 = 80 gives 161 x 161 with centre 80.
        /// </summary>
        public void Calculate() {
            // F5-Maska meretei (mindig negyzet alaku):
            WidHgh = 2 * R2 + 1; // maska szelessege=magassaga
            CxCy = R2; // maska kozeppont x es y koordinataja
            double step;
            switch(StyleIdx) {
                case 0: // Style1: Lapat 36 labon
                default:
                    R3 = (int)System.Math.Round(0.8 * R2); // belseo lapat R3 sugara
                    P1 = 1; // Detektalas belso sugarran beluli szoga
                    P2 = 19; // Detektalas külso sugarran beluli szoga
                    N = 10;
                    step = 3.0;
                    break;
                case 1: // Style2: Fekepont
                    R3 = 0; // nincs lyuk a kozepen
                    P1 = 1; // Detektalas belso sugarran beluli szoga
                    P2 = 19; // Detektalas külso sugarran beluli szoga
                    N = 10;
                    step = 3.0;
                    break;
                case 2: // Style3: Nyil
                    R3 = 0; // nincs lyuk a kozepen
                    P1 = 1; // Detektalas belso sugarran beluli szoga
                    P2 = 1; // Detektalas külso sugarran beluli szoga
                    N = 10;
                    step = 3.0;
                    break;
            }
            // With the defaults, 360 / 36 = 10 degrees per pulse, divided by 3 gives 3.33, and Q =
            // 3.6 * 3.33 = 12. PulsesPerLiter of zero gives infinity, not an exception.
            double nTO = 360.0 / PulsesPerLiter; // degrees per pulse
            double nL = nTO / step;
            Q = 360.0 / 100.0 * nL;
        }

        public string GetRoiParams() {
            // Calculate must run first. Defaults with style 0 and clockwise give "161 161 80 80 30
            // 80 64 0 360 360 1 1", and counterclockwise ends in -1.
            return string.Format("{0} {0} {1} {1} {2} {3} {4} 0 360 360 {5} {6}",
                WidHgh, CxCy, R1, R2, R3, TeethCount, Direction == TurningDirection.Clockwise ? 1 : -1);
        }
    }
}
