/*
 * Registers new RoomProxy and UserProxy instances with the facade when the startup notification
 * runs, so later RetrieveProxy calls can find them.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AutoGen;
using FishRun;

namespace FishRun
{
    public class StartupCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Facade.RegisterProxy(new RoomProxy());
            Facade.RegisterProxy(new UserProxy());

        }
    }
}
