/*
 * Plain data shapes for clocking records exchanged with the service. ClockingData groups an
 * operator's clockings with a total. Clocking is the record that StatusAdapter shows one per row,
 * and ClockingList is a flatter form that carries operator and customer names as text.
 */
using System;
using System.Collections.Generic;

namespace ClockInOut.Models
{
    public class ClockingData
    {
        public string OpsNumber { get; set; }
        public string OpsName { get; set; }
        public string UserId { get; set; }
        public DateTime ResDate { get; set; }

        public List<ClockingList> Clockings {get;set;}
        public Clocking Clocking { get; set; }
        public int TotalHrsWorked { get; set; }

        public string Message { get; set; }
    }

    public class Clocking
    {
        public int ClockingID { get; set; }
        public string OpsNumber { get; set; }
        public string OpsName { get; set; }
        public Status Status { get; set; }
        public DateTime CheckedIN { get; set; }
        public DateTime? CheckedOUT { get; set; }
        /// <summary>
        /// StatusAdapter formats this value as minutes.
        /// </summary>
        public int WorkedHrs { get; set; }
    }

    public class ClockingList
    {
        public DateTime CheckedIN { get; set; }
        public DateTime? CheckedOUT { get; set; }
        public string OperatorName { get; set; }

        public string OperatorNumber { get; set; }
        public int WorkedHrs { get; set; }
        public string Customer { get; set; }

        public string User { get; set; }
    }
}
