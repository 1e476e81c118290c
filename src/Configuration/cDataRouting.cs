namespace DUCX.Configuration
{
    /// <summary>
    /// One routing entry: a source and destination element, a quantity and a description.
    /// </summary>
    public class cDataRouting
    {
        private cRoutingElement prvSource;
        private cRoutingElement prvDest;
        private byte prvQuantity;
        private string prvBSdescription;

        public cDataRouting()
        {
            prvSource = new cRoutingElement();
            prvDest = new cRoutingElement();
            prvQuantity = 0;
            prvBSdescription = "";
        }
        /// <summary>
        /// Source and Dest are shared with the original, not copied, so editing one route's element
        /// changes both.
        /// </summary>
        public cDataRouting(cDataRouting DataRouting)
        {
            prvSource = DataRouting.prvSource;
            prvDest = DataRouting.prvDest;
            prvQuantity = DataRouting.prvQuantity;
            prvBSdescription = DataRouting.prvBSdescription;
        }
        public cRoutingElement Source
        {
            get { return prvSource; }
            set { prvSource = value; }
        }
        public cRoutingElement Dest
        {
            get { return prvDest; }
            set { prvDest = value; }
        }
        public byte Quantity
        {
            get { return prvQuantity; }
            set { prvQuantity = value; }
        }
        public string Description
        {
            get { return prvBSdescription; }
            set { prvBSdescription = value; }
        }
    }
}
