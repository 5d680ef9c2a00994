/*
 * Computes a 32-bit FNV-1a hash over the string's UTF-16 chars, XORing each char in before
 * multiplying by the prime; null yields 0.
 */
namespace CANOpenLibrary
{
    internal static class Fnv
    {
        internal static uint Hash(string data)
        {
            uint result = 0;

            if (data != null)
            {
                result = 2166136261;
                var fnvPrime = 16777619u; // 32-bit

                for(int i = 0; i < data.Length; i++)
                {
                    result = (data[i] ^ result) * fnvPrime;
                }
            }
            return result;
        }
    }

}
