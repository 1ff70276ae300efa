/*
 * Attribute attaching a description and name tag to annotated members.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPKAmountAttribute: Attribute
    {
        public string Description { get; set; }
        public string NameTag { get; set; }
    }
}
