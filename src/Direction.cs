/// <summary>
/// Lists the three directions of movement: up, left and right.
/// </summary>
public enum Direction
{
	Up,
	Left,
	Right	
}
