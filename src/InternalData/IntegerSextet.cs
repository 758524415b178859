/*
 * Six public int fields in a plain value type, with no behaviour or checks.
 */
namespace InternalData
{
    internal struct IntegerSextet
    {
        public int Value1;
        public int Value2;
        public int Value3;
        public int Value4;
        public int Value5;
        public int Value6;
    }
}
