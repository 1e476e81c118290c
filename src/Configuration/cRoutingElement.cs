/*
 * Describes one end of a data route by point number, address and type. When the type's entry in
 * DataRoutingParameters.LookUp has Float set, the point number converts between a real value and a
 * 16-bit packed form: a signed 3-bit decimal exponent in bits 13 to 15 and a signed 13-bit
 * mantissa below it. Other types pass the number through unchanged.
 */
using System;
using System.Linq;

namespace DUCX.Configuration
{
    public class cRoutingElement
    {
        /// <summary>
        /// Neither conversion writes this field: ConvertFloat16ToFloat reads it as the packed
        /// integer and ConvertFloatToFloat16 as the real value, so the caller decides which form it
        /// holds.
        /// </summary>
        private float prvPointNo;
        private byte prvAddress;
        private byte prvType;

        public cRoutingElement()
        {
            prvPointNo = 1;
            prvAddress = 0;
            prvType = 0;
        }

        public cRoutingElement(cRoutingElement RoutingElement)
        {
            prvAddress = RoutingElement.prvAddress;
            prvPointNo = RoutingElement.prvPointNo;
            prvType = RoutingElement.prvType;
        }
        
        public float PointNo
        {
            get { return prvPointNo; }
            set { prvPointNo = value; }
        }
        
        public byte Address
        {
            get { return prvAddress; }
            set { prvAddress = value; }
        }
        
        public byte Type
        {
            get { return prvType; }
            set { prvType = value; }
        }
        
        public float ConvertFloat16ToFloat()
        {
            int Point, Exponent;
            float FloatValue = prvPointNo;

            if (prvType >= DUCX.Constants.DataRoutingParameters.LookUp.Count)
                FloatValue = prvPointNo;
            else
            {
                if (DUCX.Constants.DataRoutingParameters.LookUp[prvType].Float)
                {
                    Point = (int)(this.prvPointNo);
                    Exponent = Point >> 13;

                    // Sign-extends the exponent from bit 2, so stored 4 to 7 become -4 to -1; e.g.
                    // packed 57349 gives exponent 7, i.e. -1, and mantissa 5, so 0.5.
                    if ((Exponent & 4) != 0)
                        Exponent |= ~7;

                    Point &= 8191;

                    if ((Point & 4096) != 0)
                        Point |= ~8191;

                    FloatValue = (float)(Point * Math.Pow(10, Exponent));
                }

            }
                
            return FloatValue;
        }

        public int ConvertFloatToFloat16() 
        {
            int Float16Point = Convert.ToInt32(prvPointNo);
            float o16;
            int point;
            int exponent;
            bool negative;

            if (prvType >= DUCX.Constants.DataRoutingParameters.LookUp.Count)
                Float16Point = Convert.ToInt32(prvPointNo);
            else
            {
                if (DUCX.Constants.DataRoutingParameters.LookUp[prvType].Float)
                {
                    if (prvPointNo != 0)		// can't do log(0)
                    {
                        o16 = prvPointNo;
                        point = 0;
                        exponent = 0;
                        negative = false;

                        // Take a copy of the sign
                        if (prvPointNo < -0)
                        {
                            o16 = -o16;
                            negative = true;
                        }
                        // Set the exponent (to produce a point with 3 decimals)
                        exponent = (int)Math.Floor(Math.Log((o16 / 400), 10));

                        if (exponent < -4)
                            exponent = -4;

                        // Values needing an exponent above 3 are not packed and return the value
                        // rounded by Convert.ToInt32; very small values use -4, e.g. 0.001 packs
                        // with mantissa 10.
                        if (exponent <= 3)
                        {
                            point = (int)Math.Round((o16 / Math.Pow(10, exponent)));

                            if (negative)
                                point = -point;

                            exponent &= 7;
                            point &= 8191;
                            Float16Point = exponent << 13 | point;
                        }
                    }
                }
            }
            return Float16Point;
        }
    }
}
