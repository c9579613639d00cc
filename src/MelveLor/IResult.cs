/*
 * Specifies a result contract with a settable success flag, message string and Error code.
 */
using System;

namespace MelveLor
{
    public interface IResult
    {
        bool Succeeded { get; set; }
        String Message { get; set; }
        Error ErrorCode { get; set; }
    }
}
