/*
 * Holds bit flags as a 32-bit unsigned value that SetBit ORs into and ClearBit masks out; T must
 * unbox as UInt32 or the casts throw.
 */
using System;

namespace Sigma.Model.Utilities
{
    public class BitOperations<T>
    {
        UInt32 val;
        public BitOperations(T f)
        {
            val = (UInt32)(object)f;
        }

        public void SetBit(T f)
        {
            val |= (UInt32)(object)f;
        }
        public void ClearBit(T f)
        {
            val &= ~(UInt32)(object)f;
        }

        public T GetValue()
        {
            return (T)(object)val;
        }
    }
}
