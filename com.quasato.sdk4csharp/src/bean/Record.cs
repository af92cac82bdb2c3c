/*
 * A record node with a title; its type is "record".
 */
using System;

namespace com.quasato.sdk4csharp.bean
{
    public class Record : Node
    {
        public String title { get; set; }

        public Record()
        {
            type = "record";
        }
    }
}
