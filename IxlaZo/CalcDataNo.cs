/*
 * Turns a data No. formula into a postfix item list by recursive descent. CreateCalcList
 * uppercases the text and resets a shared cursor. ParseExpr, ParseTerm and ParseFactor each handle
 * one precedence level and append an operator after its operands, and Peek skips whitespace before
 * each look ahead. For example "STEP+2*3" becomes Step, 2, 3, *, +.
 */
using System.Collections.Generic;
using System.Globalization;
using ZalviVo.StaticMeter;

namespace IxlaZo
{
    /// <summary>
    /// データNo.の計算式を解釈する
    /// 式: 四則演算 + - * /、括弧、符号 -、数値と、項 CHn (メインCh)、CSn (サブCh)、CEn (拡張Ch)、NOn (データNo.)、STEP (ステップ)
    /// </summary>
    public class CalcDataNo
    {
        /// <summary>項の名前と要素の作り方 (数字の前まで)</summary>
        private static readonly Dictionary<string, CreateCalcItemHandler> Terms = new Dictionary<string, CreateCalcItemHandler>
        {
            { ChStatic.NameMain, (in string num) => ChItem(ColumnType.Main, num, Define.CountMainCh) },
            { ChStatic.NameSub, (in string num) => ChItem(ColumnType.Sub, num, Define.CountSubCh) },
            { ChStatic.NameExt, (in string num) => ChItem(ColumnType.Extend, num, Define.CountExtCh) },
            { ChStatic.NameNo, (in string num) => int.TryParse(num, out int no) && no < Define.CountDataNo ? new CalcItem { DataNo = no } : null },
            { "STEP", (in string num) => num.Length == 0 ? new CalcItem { ColName = ColumnType.Step.ToString() } : null },
        };

        /// <summary>対象のデータNo.</summary>
        public ChDataNo DataNo { get; private set; }
        /// <summary>計算式の要素 (逆ポーランド順)</summary>
        public List<CalcItem> CalcList { get; private set; }

        /// <summary>
        /// Uppercased formula text and the cursor into it; Peek and all three parse methods move
        /// the same m_pos.
        /// </summary>
        private string m_text;
        private int m_pos;

        /// <summary>
        /// The digits must parse and be below count, so for the extended count of 100 the number
        /// 100 gives null; the item's column name is type plus number, such as Extend5.
        /// </summary>
        private static CalcItem ChItem(ColumnType type, string num, int count)
        {
            if (!int.TryParse(num, out int ch) || ch >= count) return null;
            return new CalcItem { ColName = MeasDataTable.GetColName(type.ToString(), ch) };
        }

        /// <summary>
        /// 計算式を要素のリストにする
        /// </summary>
        /// <returns>式が正しい(空も含む)か</returns>
        public bool CreateCalcList(ChDataNo dataNo)
        {
            DataNo = dataNo;
            CalcList = new List<CalcItem>();
            // Uppercasing lets term names match in any case; a null function counts as empty,
            // which is valid and leaves the list empty.
            m_text = (dataNo.Function ?? string.Empty).ToUpperInvariant();
            m_pos = 0;
            if (Peek() == '\0') return true;
            // Requiring the end of text rejects leftovers: "1E3" parses 1, stops at E and fails.
            // On failure the partial list is cleared.
            bool result = ParseExpr() && Peek() == '\0';
            if (!result) CalcList.Clear();
            return result;
        }

        private char Peek()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos])) m_pos++;
            return m_pos < m_text.Length ? m_text[m_pos] : '\0';
        }

        /// <summary>式 := 項 (('+'|'-') 項)*</summary>
        private bool ParseExpr()
        {
            if (!ParseTerm()) return false;
            // The loop keeps left association: "5-2-1" emits 5 2 - 1 -, which is (5-2)-1 = 2.
            for (char op = Peek(); op == '+' || op == '-'; op = Peek())
            {
                m_pos++;
                if (!ParseTerm()) return false;
                CalcList.Add(new CalcItem { Operator = op });
            }
            return true;
        }

        /// <summary>項 := 因子 (('*'|'/') 因子)*</summary>
        private bool ParseTerm()
        {
            if (!ParseFactor()) return false;
            for (char op = Peek(); op == '*' || op == '/'; op = Peek())
            {
                m_pos++;
                if (!ParseFactor()) return false;
                CalcList.Add(new CalcItem { Operator = op });
            }
            return true;
        }

        /// <summary>因子 := '-' 因子 | '(' 式 ')' | 数値 | CHn | CSn | CEn | NOn | STEP</summary>
        private bool ParseFactor()
        {
            char c = Peek();
            if (c == '-')
            {
                // Unary minus binds to one factor and is stored as 'n', so "-2*3" becomes 2 n 3 *.
                m_pos++;
                if (!ParseFactor()) return false;
                CalcList.Add(new CalcItem { Operator = 'n' });
                return true;
            }
            if (c == '(')
            {
                m_pos++;
                if (!ParseExpr() || Peek() != ')') return false;
                m_pos++;
                return true;
            }
            int start = m_pos;
            // A run of digits and dots parsed with the invariant culture: ".5" gives 0.5, while
            // "1.2.3" fails.
            if (char.IsDigit(c) || c == '.')
            {
                while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.')) m_pos++;
                if (!double.TryParse(m_text.Substring(start, m_pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) return false;
                CalcList.Add(new CalcItem { Number = number });
                return true;
            }
            while (m_pos < m_text.Length && char.IsLetter(m_text[m_pos])) m_pos++;
            // A term is letters directly followed by digits: "STEP 1" reads STEP with no digits,
            // then the leftover 1 makes CreateCalcList fail.
            string name = m_text.Substring(start, m_pos - start);
            start = m_pos;
            while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos])) m_pos++;
            if (!Terms.TryGetValue(name, out CreateCalcItemHandler create)) return false;
            CalcItem item = create(m_text.Substring(start, m_pos - start));
            // Fails when the handler returned null or the term names the data No. being parsed, so
            // a formula cannot refer to itself directly; non-NO items keep DataNo -1.
            if (item == null || item.DataNo == DataNo.Ch) return false;
            CalcList.Add(item);
            return true;
        }
    }
}
