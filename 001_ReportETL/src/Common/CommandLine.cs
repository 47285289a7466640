/*
 * Collects command-line arguments into a map from parameter name to an ordered list of values, and
 * can turn that map back into one argument string. ParseCommandLine fills the map from
 * "-name:value" tokens, and AddParam adds entries directly. HasParam, GetValueList and GetValue
 * read the map, and CreateCommandLine writes it out again. A token without a leading hyphen is
 * added to the most recent named parameter, or to the empty name if no named parameter came before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    //コマンドライン使用時に注意すべき点
    //(Ex.パスを含む各種引数の直前と直後に、半角スペースを入れない）

    //コマンドラインユーティリティ
    public class CommandLine
    {
        /// <summary>
        /// Keys are parameter names without the hyphen, and the empty key holds values seen before
        /// any named parameter. Each list keeps its values in arrival order and may hold
        /// duplicates.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _ParamMap;

        public CommandLine()
        {
            _ParamMap = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
        }

        public CommandLine( string[] args )
            :this()
        {
            ParseCommandLine( args );
        }

        /// <summary>
        /// Appends rather than replaces, so adding the same name twice keeps both values in order.
        /// </summary>
        public void AddParam( string paramName, string value )
        {
            if( !_ParamMap.ContainsKey( paramName ) ){
                _ParamMap.Add( paramName, new System.Collections.Generic.List<string> () );
            }
            _ParamMap[paramName].Add( value );
        }
        public void AddParam( string paramName, int value )
        {
            AddParam( paramName, value.ToString() );
        }

        public bool HasParam( string paramName )
        {
            return _ParamMap.ContainsKey( paramName );
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes this map. Null means
        /// the name was never added.
        /// </summary>
        public System.Collections.Generic.List<string> GetValueList( string paramName )
        {
            if( HasParam( paramName ) ){
                return _ParamMap[paramName];
            }
            return null;
        }
        //cordに対して使用すると、パスのスペースで分けられて使わないので注意
        public string GetValue( string paramName )
        {
            StringBuilder sb = new StringBuilder ();
            var valueList = GetValueList( paramName );
            if( valueList == null ){
                return sb.ToString();
            }
            foreach( var str in valueList ){
                sb.Append( str );
                sb.Append( " " );
            }
            if( valueList.Count > 0 ){
                sb.Remove( sb.Length-1, 1 );
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds arguments in the same "-name:value" form that ParseCommandLine reads; values of
        /// the empty name are written alone. A null value gives a bare "-name"; a value with a
        /// space or quote is wrapped whole in quotes with inner quotes escaped.
        /// </summary>
        public string CreateCommandLine()
        {
            StringBuilder sb = new StringBuilder ();
            foreach( var pair in _ParamMap ){
                string param = pair.Key;
                foreach( var value in pair.Value ){
                    if( sb.Length > 0 ){
                        sb.Append( " " );
                    }
                    if( value == null ){
                        sb.Append( "-" );
                        sb.Append( param );
                    }else{
                        if( value.Contains( " " ) || value.Contains( "\"" ) ){//パスにスペースがあると引数が分割されてしまうため引用符で囲む
                            // The opening quote goes before the hyphen, so name p with value "a b"
                            // is written as -p:a b inside one pair of quotes and stays a single
                            // argument.
                            sb.Append( param.Length > 0 ? "\"-" + param + ":" : "\"" );
                            sb.Append( value.Replace( "\"", "\\\"" ) );
                            sb.Append( "\"" );
                        }else{
                            sb.Append( param.Length > 0 ? "-" + param + ":" : "" );
                            sb.Append( value );
                        }
                    }
                }
            }
            return sb.ToString();
        }

        private void ParseCommandLine (string[] args)
        {
            #region -(hyphen) is not included in result strings.
            // Group 1 is the name after a leading hyphen, up to a space or colon; group 2 is
            // everything after an optional colon. For "-sr", the name is "sr" and the value is empty.
            Regex regex = new Regex (@"^-([^ :]+)(?::)?(.*)");
            // paramName carries over between arguments. For {"-f", "x", "y"}, f first gets an
            // empty value from "-f" itself, then also "x" and "y", giving three values under f.
            string paramName = "";

            foreach (string arg in args) {
                string value = "";
                var match = regex.Match (arg);
                if (match.Success) {
                    paramName = match.Groups [1].Value;
                    value = match.Groups [2].Value;
                } else {
                    value = arg;
                }
                if (!_ParamMap.ContainsKey (paramName)) {
                    _ParamMap.Add (paramName, new List<string> ());
                }
                _ParamMap [paramName].Add (value);
            }
            #endregion
        }
    }
}
