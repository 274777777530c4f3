using TormeTo;
using JalroRix;

namespace PrilaVik.Generated.Intern.Client
{
/**
 * Resolver for any resource in APlay.
 * */
public class APlayInternUserResolver  {

    /// <summary>
    /// Stays null until SetResolveEngine is called.
    /// </summary>
    private static IAPlayResolve inter_ = null;
    public static void SetResolveEngine(IAPlayResolve inter) {
        inter_ = inter;
    }


}
}
