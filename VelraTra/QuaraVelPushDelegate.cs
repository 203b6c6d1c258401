/*
 * Receives push notification and token callbacks from Shiny. Every handler returns an
 * already-completed task without doing anything, so entries, received pushes and token changes are
 * accepted and ignored.
 */
using VelraTra.Helpers;
using VelraTra.Resources;
using Shiny.Push;
using System.Threading.Tasks;

namespace VelraTra
{
    public class QuaraVelPushDelegate : IPushDelegate
    {
        public Task OnEntry(PushNotification push)
        {
            return Task.CompletedTask;
        }

        public Task OnReceived(PushNotification push)
        {
            return Task.CompletedTask;
        }

        public Task OnTokenRefreshed(string token)
        {
            return Task.CompletedTask;
        }

        public Task OnNewToken(string token)
        {
            return Task.CompletedTask;
        }

        public Task OnUnRegistered(string token)
        {
            return Task.CompletedTask;
        }
    }
}
