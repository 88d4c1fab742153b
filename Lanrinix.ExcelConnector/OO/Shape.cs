/*
 * Groups small helpers: Shape and HPagebreaks wrap host objects, but their members only call
 * Application.NotImplement. HasIndex carries a settable int. Colors maps an index to an entry of a
 * fixed int table with two of the entry's bytes swapped.
 */
using System;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Shape : AbstractObjectClass,IShape
    {
        public Shape(object obj) : base(obj)
        {
        }

        public ITextFrame TextFrame
        {
            // Calls Application.NotImplement with the member name and then returns a TextFrame
            // around null instead of a host object.
            get { Application.NotImplement("TextFrame");
            return new TextFrame(null); }
        }
    }

    internal class HPagebreaks : AbstractObjectClass,IHPagebreaks
    {
        public HPagebreaks(object obj)
            : base(obj)
        {
        }

        #region IHPagebreaks Members

        public void Add(IRange cell)
        {
            // Does nothing with cell; it only calls Application.NotImplement.
            Application.NotImplement("Add");
        }

        #endregion
    }

    internal class HasIndex
    {
        int index;

        public int Index
        {
            get { return index; }
            set { this.index = value; }
        }

        public HasIndex() { }

        public HasIndex(int obj) { this.index = obj; }

    }
    internal static class Colors
    {
        public static int Item(int Index)
        {
            // Index wraps modulo the 57 entries, so 1 to 56 reach their own; a negative index
            // throws. Example: 1 and 58 give the same entry.
            int retVal = item[Index % item.Length];
            // Swaps bytes 0 and 2 of the value as BitConverter lays it out, so on a little-endian
            // machine 0x00112233 becomes 0x00332211 and byte 3 stays untouched.
            byte[] col = BitConverter.GetBytes(retVal);
            byte fst = col[0];
            col[0] = col[2];
            col[2] = fst;

            return BitConverter.ToInt32(col, 0);
        }

        /// <summary>
        /// Only Item reads this table, and it swaps the bytes of a copy, so the table itself never
        /// changes.
        /// </summary>
        static int[] item = new int[] {
        16777215,
       0,
       16777215,
       255,
       65280,
       16711680,
       65535,
       16711935,
       16776960,
       128,
       32768,
       8388608,
       32896,
       8388736,
       8421376,
       12632256,
       8421504,
       16751001,
       6697881,
       13434879,
       16777164,
       6684774,
       8421631,
       13395456,
       16764108,
       8388608,
       16711935,
       65535,
       16776960,
       8388736,
       128,
       8421376,
       16711680,
       16763904,
       16777164,
       13434828,
       10092543,
       16764057,
       13408767,
       16751052,
       10079487,
       16737843,
       13421619,
       52377,
       52479,
       39423,
       26367,
       10053222,
       9868950,
       6697728,
       6723891,
       13056,
       13107,
       13209,
       6697881,
       10040115,
       3355443
       };
    }
}
