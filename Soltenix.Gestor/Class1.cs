/*
 * Declares an empty public class with no members or behavior.
 */
namespace Soltenix.Gestor
{
    public class Class1
    {
    }
}
