/*
 * Thrown when a legacy promise is given a second error callback.
 */
using System;
namespace Dalvevio.Core.Compatibility.Promises
{
    public class PromiseOnErrorSetTwice : Exception
    {
        public PromiseOnErrorSetTwice() : base("Set error callback twice!")
        {

        }
    }
}
