// The MainUI screens are not part of this source; MessageBoxUIMediator.cs imports the namespace.
namespace com.bribevex.Context.UI.MainUI
{
}
