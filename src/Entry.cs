/*
 * Holds a title and three integers; the constructor starts the title empty and loads each integer
 * from ConstantTable.
 */
using System;

namespace App
{
    public sealed class Entry
    {
        public String Title;
        public Int32 FirstValue;
        public Int32 SecondValue;
        public Int32 ThirdValue;

        public Entry()
        {
            Title = "";
            // The three lookup keys rise in steps of four.
            FirstValue = ConstantTable.GetInt32(8772);
            SecondValue = ConstantTable.GetInt32(8776);
            ThirdValue = ConstantTable.GetInt32(8780);
        }
    }
}
