/*
 * Holds command-line parameters as a map from each name to an ordered list of values, filled
 * either by parsing an argument array or by AddParam calls. HasParam, GetValueList and GetValue
 * read the map, and GetValue joins the values with spaces. CreateCommandLine turns the map back
 * into one argument string of -name:value items. An argument with no leading dash is filed under
 * the most recent dash name, or under the empty name before any dash has been seen, so parsing and
 * rebuilding rely on the same key layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>コマンドライン引数を管理するクラス
    /// </summary>
    public class CommandLine
    { ///<summary> パラメタ格納データ</summary>
        /// <summary>
        /// Each name keeps its values in the order they were added, so a name given twice collects
        /// both values instead of replacing the first.
        /// </summary>
        private Dictionary<string, List<string>> _ParamMap = null;

        /// <summary> コンストラクタ。
        /// </summary>
        public CommandLine()
        {
            _ParamMap = new Dictionary<string, List<string>>();
        }

        /// <summary>コマンドライン配列から初期化を行うコンストラクタ。
        /// </summary>
        /// <param name="args">コマンドライン配列</param>
        public CommandLine(string[] args) : this()
        {
            // 配列を解析
            ParseCommandLine(args);
        }


        /// <summary> パラメタ(引数)を追加する。
        /// </summary>
        /// <param name="paramName">パラメタ名</param>
        /// <param name="value">パラメタの値(引数値)</param>
        public void AddParam(string paramName, string value)
        {
            // The list is created on first use, so a name that is present always has at least one
            // value.
            if (!_ParamMap.ContainsKey(paramName))
                _ParamMap.Add(paramName, new List<string>());

            _ParamMap[paramName].Add(value);
        }


        /// <summary> パラメタ(引数)を追加する。
        /// </summary>
        /// <param name="paramName">パラメタ名</param>
        /// <param name="value">パラメタの値(引数値)</param>
        public void AddParam(string paramName, int value)
        {
            AddParam(paramName, value.ToString());
        }


        /// <summary> パラメタの存在チェックを行う。
        /// </summary>
        /// <param name="paramName">確認するパラメタ名</param>
        /// <returns>true:パラメタがある false:パラメタがない</returns>
        public bool HasParam(string paramName)
        {
            return _ParamMap.ContainsKey(paramName);
        }

        /// <summary>指定のパラメタの値を取得する。
        /// </summary>
        /// <param name="paramName">取得するパラメタ</param>
        /// <returns>パラメタに該当する値。存在しない場合はnull</returns>
        public List<string> GetValueList(string paramName)
        {
            if (HasParam(paramName))
            {
                // Returns the stored list itself, so a caller's changes to it show up in later
                // reads and in CreateCommandLine.
                return _ParamMap[paramName];
            }
            else
            {
                return null;
            }
        }


        /// <summary> 指定のパラメタの値を文字列取得する。
        /// 引数値が複数存在している場合は、
        /// スペース区切りの文字列を返す。
        /// </summary>
        /// <param name="paramName">取得するパラメタ</param>
        /// <returns>パラメタに該当する値。存在しない場合は空文字("")</returns>
        public string GetValue(string paramName)
        {
            StringBuilder value = new StringBuilder();
            List<string> valueList = GetValueList(paramName);
            if (valueList == null)
            {
                return value.ToString();
            }
            foreach (string v in valueList)
            {
                value.Append(v);
                value.Append(" ");
            }

            // Drops the trailing space left by the loop: for values a and b the builder holds "a b
            // " and this yields "a b". A missing name has already returned "".
            if (valueList.Count > 0) value.Remove(value.Length - 1, 1);

            return value.ToString();
        }


        /// <summary> コマンドライン文字列を作成する。
        /// 取得したコマンドライン文字列をproccess.start等にセットして
        /// 起動が可能です
        /// </summary>
        /// <returns>作成したコマンドライン文字列</returns>
        public string CreateCommandLine()
        {
            StringBuilder commandLine = new StringBuilder();
            string key;

            foreach (KeyValuePair<string, List<string>> paramkv in _ParamMap)
            {
                key = paramkv.Key;

                foreach (string value in paramkv.Value)
                {
                    if (commandLine.Length > 0) commandLine.Append(" ");

                    if (value != null)
                    {

                        // A value with a space or quote is wrapped in quotes, and inner quotes
                        // become \"; key out with value a b gives "-out:a b" including the outer
                        // quotes. An empty key writes only the value.
                        if (value.Contains(" ") | value.Contains("\""))
                        {
                            commandLine.Append(key.Length > 0 ? "\"-" + key + ":" : "\"");
                            commandLine.Append(value.Replace("\"", "\\\""));
                            commandLine.Append("\"");
                        }
                        else
                        {
                            commandLine.Append(key.Length > 0 ? "-" + key + ":" : "");
                            commandLine.Append(value);
                        }

                    }
                    else
                    {
                        // A null value writes only the bare switch -key, with no colon.
                        commandLine.Append("-");
                        commandLine.Append(key);
                    }

                }
            }

            return commandLine.ToString();
        }


        /// <summary> コマンドライン引数を解析する
        /// </summary>
        /// <param name="args">コマンドライン引数</param>
        private void ParseCommandLine(string[] args)
        {
            // The name runs from a leading dash up to a space or colon, and the colon is optional.
            // "-v" gives name v with value "", and "-out:c:\x" gives name out with value c:\x.
            Regex paramRegx = new Regex("^-([^ :]+)(?::)?(.*)");

            // Declared outside the loop so each plain argument joins the last dash name seen; for
            // -in a.txt b.txt, the name in gets the values "", a.txt and b.txt.
            string paramName = "";
            foreach (string arg in args)
            {
                string value = "";

                Match paramMatch = paramRegx.Match(arg);
                if (paramMatch.Success)
                {
                    paramName = paramMatch.Groups[1].Value;
                    value = paramMatch.Groups[2].Value;
                }
                else
                {
                    value = arg;
                }

                if (!_ParamMap.ContainsKey(paramName))
                    _ParamMap.Add(paramName, new List<string>());

                _ParamMap[paramName].Add(value);
            }
        }
    }
}
