using System;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;
namespace MyLibrary_CSVLoad
{
    /// <summary>
    /// Static helpers that turn a CSV text asset into a [row, column] string grid and search it.
    /// </summary>
    public class MyCSVLoad :MonoBehaviour
    {
        public static string[,] CSVLoad(TextAsset CsvText ,bool DebugFlg =false)
        {
            return SplitCsvGrid(CsvText.text); // string[,] csvに格納
        }




        /// <summary>
        /// csvを二次元配列に展開
        /// </summary>
        /// <param name="csvText">csvの文字列</param>
        /// <returns>二次元配列のcsv</returns>
        static string[,] SplitCsvGrid(string csvText)
        {
            // Lines are split on '\n' only. A trailing '\r' from CRLF files is not captured,
            // because the field pattern excludes it.
            string[] lines = csvText.Split("\n"[0]);

            // The column count comes from the first line alone, so no later line may have more
            // fields than it.
            int width = 0;
            {
                string[] row =
                SplitCsvLine(lines[0]);
                width = Mathf.Max(width, row.Length); //一番大きい値
            }
            // The grid has one more row than the split lines. An empty line (the one after a final
            // newline) fills no cells, so for "a\nb\n", lines are {"a","b",""}; rows 0–1 are
            // filled and rows 2–3 stay null, and "a\nb" fills the same rows.
            string[,] grid = new string[lines.Length + 1, width]; //ここ、長さ1っつ足してます
            for (int y = 0; y < lines.Length; y++)
            {
                string[] row =
                SplitCsvLine(lines[y]);
                for (int x = 0; x < row.Length; x++)
                {
                    grid[y, x] = row[x];
                    // Quoted fields arrive with their outer quotes removed. Doubled quotes inside
                    // them are turned back into one.
                    grid[y, x] = grid[y, x].Replace("\"\"", "\"");
                }
            }
            return grid;
        }
        /// <summary>
        /// 1行の文字列を列に分割
        /// </summary>
        /// <param name="line">分割される文字列</param>
        /// <returns>分割された文字列の配列</returns>
        static string[] SplitCsvLine(string line)
        {
            // Fields are comma-separated, and a quoted field may contain commas. An empty field
            // between two commas yields an empty string. ExplicitCapture makes group 1 the named
            // group x.
            return (from System.Text.RegularExpressions.Match m
                    in System.Text.RegularExpressions.Regex.Matches(
                    line,
                    "(((?<x>(?=[,\\r\\n]+))|\"(?<x>([^\"]|\"\")+)\"|(?<x>[^,\\r\\n]+)),?)",
                    System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
                    select m.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// 改行文字列の入ったTextを取得し改行に変更しもなす
        /// </summary>
        /// <param name="stText">ファイルの文字列情報</param>
        /// <param name="TargetText">特殊文字</param>
        /// <returns>改行された文字列を返す</returns>
        public static string _TextReplacement(string stText, char TargetText = '@')
        {
            string ReText = string.Empty;
            //　もし指定文字がなかったらReturn
            if (string.Empty != stText)
            {
                //　指定文字から改行に変換処理
                ReText = stText.Replace(TargetText, '\n');
            }
            //　変更後の値を返す
            return ReText;
        }
        /// <summary>
        /// 文字列をCSVからわけるメソッド
        /// </summary>
        /// <param name="stText">指定文字列</param>
        /// <param name="TargetText">指定文字列検知値</param>
        /// <returns>指定文字列を返す</returns>
        public static string[] _TextSplit(string stText, char TargetText = '#')
        {
            string[] strRetext = new string[] { };
            // Without the separator, the whole text comes back as a one-element array. "A#B" gives
            // {"A","B"}.
            if (string.Empty != stText && stText.IndexOf(TargetText) != -1)
            {
                strRetext = stText.Split(TargetText);


            }
            else
            {
                strRetext = new string[] { stText };
            }
            return strRetext;
        }

        /// <summary>
        /// 指定した文字から列(行)の検索
        /// </summary>
        /// <param name="m_TargetText">CSV基の文字</param>
        /// <param name="m_SearchRetuIndex">検索列</param>
        /// <param name="m_SearchText">検索文字</param>
        /// <returns>検索結果の列</returns>
        public static int _SearchGyou_ReturnIndex(string[,] m_TargetText, int m_SearchRetuIndex, string m_SearchText)
        {
            // Returns the first row whose cell in the given column equals the text exactly, or -1.
            // Null cells in unfilled rows never match a non-null text.
            int SearchReturnNo = -1;
            //　行ループを行う
            for (int i = 0; i < m_TargetText.GetLength(0); ++i)
            {
                //　指定行の文字を一文字ずつ検索する処理
                if (m_SearchText == m_TargetText[i, m_SearchRetuIndex])
                {
                    SearchReturnNo = i;
                    break;
                }
            }
            return SearchReturnNo;
        }
        /// <summary>
        /// 指定した文字から列(行)の検索
        /// </summary>
        /// <param name="m_TargetText">CSV基の文字</param>
        /// <param name="m_SearchGyouIndex">検索行</param>
        /// <param name="m_SearchText">検索文字</param>
        /// <returns>検索結果の行</returns>
        public static int _SearchRetu_ReturnIndex(string[,] m_TargetText, int m_SearchGyouIndex, string m_SearchText)
        {
            // The same search across the columns of one row, returning the column index or -1.
            int SearchReturnNo = -1;
            //　行ループを行う
            for (int i = 0; i < m_TargetText.GetLength(1); ++i)
            {
                //　指定行の文字を一文字ずつ検索する処理
                if (m_SearchText== m_TargetText[m_SearchGyouIndex, i])
                {
                    SearchReturnNo = i;
                    break;
                }
            }
            return SearchReturnNo;
        }
    }


}
