/*
 * The gameplay menu type; other code opens it through UIMenu<GameplayMenu>.Instance.
 */
using Shape.API;

namespace Shape.Gameplay
{
	public class GameplayMenu : UIMenu<GameplayMenu> { }
}
