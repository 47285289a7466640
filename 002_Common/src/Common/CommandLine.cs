using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// コマンドラインパラメーターを名前と引数が１対多のデータで保持するクラス
    /// </summary>
    public class CommandLine
    {
        private Dictionary<string, List<string>> _ParamMap;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandLine()
        {
            _ParamMap = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandLine(string[] args)
            : this()
        {
            ParseCommandLine(args);
        }

        /// <summary>
        /// パラメーターを追加
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        /// <remarks>
        /// 同じ名前のパラメーターは複数保存できる</remarks>
        public void AddParam(string paramName, string value = null)
        {
            if (!_ParamMap.ContainsKey(paramName))
            {
                _ParamMap.Add(paramName, new List<string>());
            }
            _ParamMap[paramName].Add(value);
        }

        /// <summary>
        /// パラメーターを追加
        /// (int型のオーバーロード、引数を文字列に変換して登録)
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        public void AddParam(string paramName, int value)
        {
            this.AddParam(paramName, value.ToString());
        }

        /// <summary>
        /// 名前付きのパラメーターの有無を返す
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public bool HasParam(string paramName)
        {
            return _ParamMap.ContainsKey(paramName);
        }

        /// <summary>
        /// 名前付きパラメーターの引数をリストで返す
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns>
        /// 該当なし: null
        /// 該当あり: List&lt;string&gt;</returns>
        public List<string> GetValueList(string paramName)
        {
            if (this.HasParam(paramName))
            {
                // This is the stored list itself, so changes made by the caller change the
                // parameters.
                return _ParamMap[paramName];
            }
            return null;
        }

        /// <summary>
        /// 名前付きパラメーターの引数を結合して空白区切りの一本の
        /// 文字列にして返す
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns>
        /// 該当なし: 空文字
        /// 該当あり: 結合した一本の文字列</returns>
        public string GetValue(string paramName)
        {
            StringBuilder sb = new StringBuilder();

            List<string> values = this.GetValueList(paramName);                // 指定名のパラメーターの値
            if (values == null)
            {
                return sb.ToString();      // 見つからないので空文字で返す
            }

            foreach (string val in values)
            {
                sb.Append(val);
                sb.Append(" ");
            }
            // The stored list can be emptied through GetValueList; without this check Remove would
            // get a start of -1 and throw.
            if (values.Count > 0)
            {
                sb.Remove(sb.Length - 1, 1);                             // 最後の空白を１文字削除
            }
            return sb.ToString();
        }

        /// <summary>
        /// パラメーター内容をコマンドラインで再構築して返す
        /// </summary>
        /// <returns></returns>
        public string CreateCommandLine()
        {
            StringBuilder sb = new StringBuilder();

            // Each value of a name becomes its own token, so repeated names parse back into one
            // list. The order between names follows the dictionary.
            foreach (KeyValuePair<string, List<string>> param in _ParamMap)
            {
                string name = param.Key;

                foreach (string val in param.Value)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" ");
                    }

                    // A null value, possible only through AddParam, is written as a bare "-name",
                    // which parses back as an empty string, not null.
                    if(val != null)
                    {
                        // The quotes go round the whole token, dash included, and inner quotes
                        // become \". Name t with value a"b gives "-t:a\"b".
                        if (val.Contains(" ") || val.Contains("\""))
                        {
                            // ダブルコートで囲む
                            sb.Append(name.Length > 0 ? "\"-" + name + ":" : "\"");
                            sb.Append(val.Replace("\"", "\\\""));
                            sb.Append("\"");
                        }
                        else
                        {
                            sb.Append(name.Length > 0 ? "-" + name + ":" : "");
                            sb.Append(val);
                        }
                    }
                    else
                    {
                        sb.Append("-");
                        sb.Append(name);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// コマンドラインの内容を名前付きパラメーターに値を保存する
        /// </summary>
        /// <param name="args"></param>
        private void ParseCommandLine(string[] args)
        {
            // A name is the text after a leading '-' up to the first space or colon; an optional
            // colon follows and the rest is the value. "-out:a:b" gives name "out" and value "a:b", and
            // "-v" gives name "v" and an empty value.
            Regex mr = new Regex(@"^-([^ :]+)(?::)?(.*)");

            // A bare value before any named argument is filed under this initial name.
            string lastName = "";           // 直前の名前
            foreach (string param in args)
            {
                // 形式
                //    "-任意の文字列"
                //    "-任意の文字列:任意の文字列"
                //    "任意の文字列" -> 直前の名前の値として追加
                // NG
                //    "-任意の 文字列"

                string sval = "";
                Match m = mr.Match(param);
                if (m.Success)
                {
                    lastName = m.Groups[1].Value;
                    sval = m.Groups[2].Value;
                }
                else
                {
                    // An argument that does not match is added to the last name seen. For example,
                    // "-f", "a", "b" gives f = ["", "a", "b"], and GetValue("f") returns " a b".
                    sval = param;
                }

                if (!_ParamMap.ContainsKey(lastName))
                {
                    _ParamMap.Add(lastName, new List<string>());
                }
                _ParamMap[lastName].Add(sval);
            }
        }
    }
}
