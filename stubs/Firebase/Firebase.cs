// Stand-in for Firebase: the app's log level and its dependency check, which finds everything available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum LogLevel { Debug }

    public enum DependencyStatus { Available }

    public static class FirebaseApp
    {
        public static LogLevel LogLevel { get; set; }

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}
