/*
 * Dictionary-backed parameter container used as the merge target for combined sources and for
 * ToContainer.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    class Environment : ADictionaryContainerOfIdentifiables<Parameter>
    {
    }
}
