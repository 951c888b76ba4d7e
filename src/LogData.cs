/*
 * Mutable holder pairing log text, a Track string and a LogLevel; properties start unset.
 */
using UnityEngine;

public class LogData
    {
        public LogData()
        {
        }

        public string Log { get; set; }

        public string Track { get; set; }

        public LogLevel Level { get; set; }
    }
