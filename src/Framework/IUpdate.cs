// Something Main updates once a frame (see Main.AddProcess).
namespace Framework
{
    public interface IUpdate
    {
        void Update();
    }
}
