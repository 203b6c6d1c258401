/*
 * Wraps a repair request reply: the request itself, a success flag, a message and an untyped list
 * of errors.
 */
using System.Collections.Generic;

namespace VelraTra.Core.Models.Repair
{
    public class RepairRequestResponse
    {
        public RepairRequest RepairRequest { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        public List<object> Errors { get; set; }
    }
}
