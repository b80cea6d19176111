using System.Iec61131Lib;
namespace ProConOS_eCLR
{
    /// <summary>
    /// Detects a rising edge.
    /// </summary>
    [FUNCTION_BLOCK]
    public class R_TRIG
    {
        /// <summary>Input CLK</summary>
        [VAR_INPUT("BOOL")]
        public bool CLK;

        /// <summary>Output value Q</summary>
        [VAR_OUTPUT("BOOL")]
        public bool Q;

        private bool bLastClk = new bool();

        public void __Init()
        {
        }

        public void __Process()
        {
            // Q is TRUE for exactly one call on a FALSE-to-TRUE change of CLK.
            this.Q = (this.CLK & !bLastClk);
            // CLK is stored after Q is computed, so the next call compares against this call's
            // value.
            this.bLastClk = this.CLK;
        }
    }
}
