/*
 * An example interface with one parameterless greeting-logging method.
 */
namespace LanroTra.Utility.TypeReferences.Example
{
	public interface IGreetingLogger
	{
		void LogGreeting();
	}
}
