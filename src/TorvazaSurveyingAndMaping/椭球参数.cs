/*
 * Holds fixed parameter values for three ellipsoids as separately suffixed fields, set in the
 * constructor as literals rather than derived from a and b as the 椭球 subclasses do. Nothing links
 * these fields to each other, so changing one value means updating the related ones by hand.
 */
namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 椭球体参数,椭球参数|椭球体参数
    /// </summary>
    public class 椭球参数
    {
        public double a54;
        public double 扁率54;
        public double b54;
        public double e1254;
        public double e254;
        public double c54;

        public double a80;
        public double 扁率80;
        public double b80;
        public double e1280;
        public double e280;
        public double c80;

        public double a84;
        public double 扁率84;
        public double b84;
        public double e1284;
        public double e284;
        public double c84;


        public 椭球参数()
        {
            a54 = 6378245;
            扁率54 = 1 / 298.3;
            b54 = 6356863.018773047;
            // Unlike in 椭球54, e2 and e12 here are typed-in decimals, not computed.
            e254 = 0.006693421622966;
            e1254 = 0.006738525414683;
            c54 = 6399698.901782711;

            a80 = 6378140;
            扁率80 = 1 / 298.257;
            b80 = 6356755.288157528;
            e280 = 0.006694384999588;
            e1280 = 0.006739501819473;
            c80 = 6399596.651988011;

            a84 = 6378137;
            扁率84 = 1 / 298.257223563;
            b84 = 6356752.3142;
            e284 = 0.00669437999014;
            e1284 = 0.00673949674227;
            c84 = 6399593.6258;
        }
    }

    

}
