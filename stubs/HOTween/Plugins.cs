// Working replacement for the HOTween tween library: only the calls the game makes.
// PlugSetFloat tweens a material's shader float (Material.GetFloat/SetFloat) named by Property;
// the name given to TweenParms.Prop with it is not used.
namespace Holoville.HOTween.Plugins
{
	public class PlugSetFloat
	{
		internal readonly float endValue;
		internal string property;

		public PlugSetFloat(float endValue) { this.endValue = endValue; }

		public PlugSetFloat Property(string propertyName)
		{
			property = propertyName;
			return this;
		}
	}
}
