/*
 * Holds one data route entry: a source element, a destination element, a byte quantity and a
 * free-text description, all exposed through plain get/set properties.
 */
namespace DUCX.Configuration
{
    public class cDataRouting
    {
        private cRoutingElement prvSource;
        private cRoutingElement prvDest;
        private byte prvQuantity;
        private string prvBSdescription;

        /// <summary>
        /// Both elements are created here, so Source and Dest are not null unless a caller sets
        /// them to null.
        /// </summary>
        public cDataRouting()
        {
            prvSource = new cRoutingElement();
            prvDest = new cRoutingElement();
            prvQuantity = 0;
            prvBSdescription = "";
        }
        /// <summary>
        /// Source and Dest are copied, so editing the copy's elements leaves the original as it was.
        /// </summary>
        public cDataRouting(cDataRouting DataRouting)
        {
            prvSource = new cRoutingElement(DataRouting.prvSource);
            prvDest = new cRoutingElement(DataRouting.prvDest);
            prvQuantity = DataRouting.prvQuantity;
            prvBSdescription = DataRouting.prvBSdescription;
        }
        /// <summary>
        /// The setter keeps the given element itself rather than a copy, so later changes made
        /// through the caller's reference show up in this route.
        /// </summary>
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
