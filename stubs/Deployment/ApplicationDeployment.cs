// Stand-in for ClickOnce's System.Deployment.Application.ApplicationDeployment (System.Deployment),
// which Mono's System.Deployment.dll lacks. A program started here is never network-deployed,
// so CurrentDeployment throws InvalidDeploymentException, as ClickOnce does for such a program.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        private readonly string dataDirectory;
        private readonly Version currentVersion;

        private ApplicationDeployment(string dataDirectory, Version currentVersion)
        {
            this.dataDirectory = dataDirectory;
            this.currentVersion = currentVersion;
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public string DataDirectory
        {
            get { return dataDirectory; }
        }

        public Version CurrentVersion
        {
            get { return currentVersion; }
        }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
