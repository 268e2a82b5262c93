// Stand-in for ClickOnce's System.Deployment.Application.ApplicationDeployment (System.Deployment),
// which Mono's System.Deployment.dll lacks. A program started here is never network-deployed,
// so CurrentDeployment throws InvalidDeploymentException, as ClickOnce does for such a program.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public string DataDirectory { get; }

        public Version CurrentVersion { get; }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
