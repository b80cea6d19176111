/*
 * Immutable point holding a float position plus integer page coordinates, with a shared Empty
 * instance at the origin.
 */
namespace Syritia.Graphic
{
    /// <summary>
    /// Describes a position of the mouse cursor in logical pagecoordinates of the graphical designer.
    /// </summary>
    public sealed class GraphicalPosition
    {
        /// <summary>
        /// The setter is public, so any code can replace the shared instance for every caller; the
        /// default is (0, 0) on page (0, 0).
        /// </summary>
        public static GraphicalPosition Empty { get; set; } = new GraphicalPosition(0, 0);

        public GraphicalPosition(float x, float y, int pageX, int pageY)
        {
            this.x = x;
            this.y = y;
            this.pageX = pageX;
            this.pageY = pageY;
        }

        /// <summary>
        /// Leaves both page coordinates at 0, so new GraphicalPosition(3.5f, 2f) has PageX 0 and
        /// PageY 0.
        /// </summary>
        public GraphicalPosition(float x, float y) : this(x, y, 0, 0)
        {
        }

        private float x;
        public float X
        {
            get { return x; }
        }

        private float y;
        public float Y
        {
            get { return y; }
        }

        private int pageX;
        public int PageX
        {
            get { return pageX; }
        }

        private int pageY;
        public int PageY
        {
            get { return pageY; }
        }
    }
}
