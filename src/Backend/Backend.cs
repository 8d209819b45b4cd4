// Backend code is not part of this source; MessageBoxUIMediator.cs imports the namespace.
namespace com.bribevex.Backend
{
}
