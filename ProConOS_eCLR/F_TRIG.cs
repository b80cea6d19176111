/*
 * Detects a falling edge: each __Process call sets Q only when CLK is now false but was true on
 * the previous call, then keeps CLK for the next call.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;

    [FUNCTION_BLOCK]
    public class F_TRIG
    {
        [VAR_INPUT("BOOL")]
        public bool CLK;
        [VAR_OUTPUT("BOOL")]
        public bool Q;
        // Variablen
        private bool bLastClk;

        // Methoden
        public void __Init()
        {
        }

        public void __Process()
        {
            this.Q = !(this.CLK) && this.bLastClk;
            this.bLastClk = this.CLK;
        }
    }
}
