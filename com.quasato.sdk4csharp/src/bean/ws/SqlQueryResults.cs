using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean.ws
{
    /// <summary>
    /// The answer to an SQL statement run by the server: the column names and rows of a query,
    /// or the number of rows an update changed.
    /// </summary>
    public class SqlQueryResults
    {
        public List<String> columns { get; set; } = new List<String>();
        public List<List<String>> rows { get; set; } = new List<List<String>>();
        public int updated { get; set; }
    }
}
