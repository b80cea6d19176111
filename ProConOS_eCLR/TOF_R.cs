using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// this fb called without partner fb TON_R!!
    /// </summary>
    [FUNCTION_BLOCK]
    [Obsolete("This function block is not supported.")]
    public class TOF_R
    {
        #region externe Variablen
        #region Input
        /// <summary>
        /// staring switch
        /// </summary>
        [VAR_INPUT(IecType.BOOL)]
        public bool IN;
        #endregion// input
        #region Input-Output
        /// <summary>
        /// time between start and ouput FAILING
        /// </summary>
        [VAR_INPUT(IecType.TIME)]
        public uint PT;
        #endregion// input
        #region RETAIN
        /// <summary>
        /// The retain attribute places this block where it survives power loss, so Q, ET and
        /// uElapsedTime still hold their last values after a restart. rctor allocates it, and it
        /// must run before __Process, because every access goes through this pointer.
        /// </summary>
        [Eclr.Retain]
        public unsafe Retain* __R;
        /// <summary>
        /// Only the fields in this struct persist. The edge and start-time fields further down are
        /// lost on power loss and rebuilt from uElapsedTime on the first scan.
        /// </summary>
        public unsafe struct Retain
        {
            #region output
            [VAR_OUTPUT(IecType.BOOL)]
            public bool Q;
            [VAR_OUTPUT(IecType.TIME)]
            public uint ET;
            #endregion
            /// <summary>
            /// This holds the last measured elapsed time so that the first scan after a restart can
            /// continue from where timing stopped. It is written only while IN is false and Q is
            /// true, so once the timer has expired it keeps a value of at least PT.
            /// </summary>
            public uint uElapsedTime;
        }
        #endregion
        #endregion// #1
        #region interne Variablen
        /// <summary>
        /// This is not retained and starts false after a restart. If IN is true on the first scan,
        /// that counts as an edge, which sets Q true and clears ET.
        /// </summary>
        bool bLastIn;
        /// <summary>
        /// This is a raw TickCount snapshot. Only its difference from a later snapshot is
        /// meaningful, never its absolute value.
        /// </summary>
        uint uStartTime;
        uint uCurrentTime;
        /// <summary>
        /// While this is false, the next __Process call rebuilds uStartTime from the retained
        /// elapsed time.
        /// </summary>
        public bool bFirstStart;
        #endregion
        #region Eclr/Init/Fini
        // explicit ctor
        public unsafe void rctor()
        {
            // allocate retain block
            __R = (Retain*)Eclr.Pcos.Retain.Alloc(sizeof(Retain), 0x4);
        }
        /// <summary>
        /// The retained outputs are left untouched here, so Q and ET are not cleared at start-up.
        /// </summary>
        public void __Init()
        {
        }
        /// <summary>
        /// This is called once per scan. On a falling edge of IN, Q is set and timing starts. Q
        /// falls once PT has elapsed with IN still false. While IN stays true, Q and ET are not
        /// updated.
        /// </summary>
        public unsafe void __Process()
        {
            #region FirstStart
            // This runs only on the first scan after start-up, because the flag is set immediately
            // afterwards and nothing else clears it.
            if (!bFirstStart)
            {
                // Set Last Start Time to actual time
                this.uStartTime = (uint)System.Environment.TickCount;
                // The start time is back-dated by the retained elapsed time so that timing resumes
                // rather than restarts. For example, TickCount 50000 with 3000 retained gives a
                // start of 47000, and a later tick of 48000 yields 4000 elapsed. If TickCount is
                // smaller than the retained value, the unsigned subtraction wraps around, and
                // later differences still come out right.
                this.uStartTime -= this.__R->uElapsedTime;
                bFirstStart = true;
            }
            #endregion//FirstStart
            // check start
            if (IN != bLastIn)
            {
                // Storing the new level first means this branch runs once per edge, and later
                // scans fall through to the steady-state branch.
                bLastIn = IN;
                // Only the falling edge restarts the timing reference. A rising edge keeps the old
                // uStartTime, but that value is not used while IN stays true.
                if (!IN)
                {// return to false
                    // The cast keeps the tick's bit pattern even when TickCount is negative, so
                    // the unsigned subtractions below stay consistent.
                    this.uStartTime = (uint)System.Environment.TickCount;//restart timer
                }
                // Both edges set Q and clear ET. On a falling edge, this starts the off-delay with
                // the output still on.
                this.__R->Q = true;
                this.__R->ET = 0;
            }
            else
            {
                // Timing advances only while IN stays false. A steady true input leaves Q true and
                // ET at zero.
                if (!IN)
                {
                    // currenlty timer?
                    if (this.__R->Q)
                    {
                        // calculate new wait time
                        this.uCurrentTime = (uint)System.Environment.TickCount;
                        // Unsigned subtraction gives the correct span even if TickCount wraps
                        // between the two snapshots, provided the span is below 2^32 ticks. For
                        // example, a start of 0xFFFFFF00 and a current tick of 0x00000100 give
                        // 0x200.
                        this.__R->uElapsedTime = this.uCurrentTime - this.uStartTime;//elapsed time
                        // do we have to wait any longer?
                        if (this.__R->uElapsedTime < PT)
                        {
                            // ET follows the elapsed time only while it is below PT, so it ranges
                            // from 0 up to just under PT during timing.
                            this.__R->ET = this.__R->uElapsedTime;//still to wait
                        }
                        else
                        {
                            // finished - reset outputs
                            this.__R->Q = false;
                            // ET is clamped to PT after expiry even if more time has passed. With
                            // PT = 0, the first steady scan after a falling edge already clears Q.
                            this.__R->ET = PT;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
