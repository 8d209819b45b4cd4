// Stand-in for outside namespaces that first-commit files import but use nothing from:
// SimpleJSON (SimpleJSON library), Com.Bribevex.Message (the game server's message library),
// strange.extensions.promise.api (StrangeIoC promises).
namespace SimpleJSON
{
}

namespace Com.Bribevex.Message
{
}

namespace strange.extensions.promise.api
{
}
