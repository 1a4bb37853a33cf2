/*
 * Declares an empty Listings class and silences CS0219 unused-variable warnings.
 */
#pragma warning disable 219

namespace AssemblyCSharp
{
    public class Listings
    {
        


        
    }
}
