/*
 * Declares an empty public class with no members or behavior.
 */
namespace Soltenix.Comun
{
    public class ComunMarker
    {
    }
}
