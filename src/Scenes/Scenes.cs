// Scene code is not part of this source; RoleSetting.cs imports the namespace.
namespace com.bribevex.Scenes
{
}
