// Extension helpers are not part of this source; IOSNotificationManager.cs imports the namespace.
namespace com.bribevex.ExtendUtil
{
}
