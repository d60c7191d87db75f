/*
 * Four named options, None through Game, with implicit values 0 to 3 in declaration order.
 */
namespace WelveVo
{
	public enum InitFacadesConfig
	{
		None,
		Application,
		Activity,
		Game
	}
}
