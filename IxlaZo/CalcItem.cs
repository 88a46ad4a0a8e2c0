namespace IxlaZo
{
    /// <summary>
    /// 計算式の要素 (逆ポーランド順に並べて使う)
    /// 数値、列の値 (CHn, CSn, CEn, STEP)、データNo.の値 (NOn)、演算子のいずれか
    /// </summary>
    public class CalcItem
    {
        /// <summary>演算子 '+' '-' '*' '/'、符号反転 'n'、値なら '\0'</summary>
        public char Operator;
        /// <summary>値を取る列名 (数値・データNo.ならnull)</summary>
        public string ColName;
        /// <summary>参照するデータNo. (なければ-1)</summary>
        public int DataNo = -1;
        /// <summary>数値</summary>
        public double Number;
    }
}
