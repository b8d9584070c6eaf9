/*
 * Shows a Discord rich presence while a process named "game" runs. A named mutex stops a second
 * copy from starting. The presence is then set and the client started, and a loop checks every ten
 * seconds for the game, killing this process once the game is gone.
 */
using System.Diagnostics;
using System.Threading;
using System.Linq;
using DiscordRPC;

namespace RPC
{
    class Program
    {
        private static Mutex mutex;

        static void Main(string[] args)
        {            
            mutex = new Mutex(true, "RPC", out bool createdNew);
            // createdNew is false when another process has already created the mutex named RPC, so
            // this copy exits at once.
            if (!createdNew)
            {
                //The program has already been opened
                return;
            }

            DiscordRpcClient _discordRpcClient = new DiscordRpcClient("YOUR_DISCORD_APPLICATION_ID");
            RichPresence _presence = new RichPresence()
            {
                Details = "Forsaken World",
                Timestamps = Timestamps.Now,
                Buttons = new[]
                    {
                        new Button { Label = "Play Now", Url = "https://play.example"}
                    },
                Assets = new Assets
                {
                    LargeImageKey = "logo-large"
                }
            };
            _discordRpcClient.SetPresence(_presence);
            _discordRpcClient.Initialize();

            while (true)
            {
                var game = Process.GetProcessesByName("game").FirstOrDefault();
                if (game == null)
                {
                    Process.GetCurrentProcess().Kill();
                }

                // Because it polls every ten seconds, the presence can outlast the game by up to
                // about that long.
                Thread.Sleep(10000);
            }
        }
    }
}
