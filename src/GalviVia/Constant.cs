/*
 * Groups shared constants: a class identifier string and two integer codes cast unchecked, which
 * makes both of them negative.
 */
namespace GalviVia
{
   public class Constant
    {
        public const string ClassId = "6A28A945-790C-4B68-B0F4-34EEB1626EE3";
        public const int FentetiaDemoLockedExceptionCode = unchecked((int)0x88999999);
        public const int FentetiaNotAvailableExceptionCode = unchecked((int)0x88999998);
    }
}
