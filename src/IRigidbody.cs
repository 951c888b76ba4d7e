/// <summary>
/// Marks a view whose entity moves under 3-D physics (URigidbody); it has no members.
/// </summary>
public interface IRigidbody
{
}
