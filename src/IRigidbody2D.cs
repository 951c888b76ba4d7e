/// <summary>
/// Marks a view whose entity moves under 2-D physics (URigidbody2D); it has no members.
/// </summary>
public interface IRigidbody2D
{
}
