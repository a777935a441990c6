namespace Shape.API
{
    /// <summary>
    /// left and right share their values with Shape.Gameplay.Direction.
    /// </summary>
    public enum PlayerState { left, right, waitState, dead }
}
