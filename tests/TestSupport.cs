using System;
using System.Reflection;
using System.Reflection.Emit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestSupport
{
	// ConstructorInfo.Invoke would only run a type initializer that has not run yet; a direct call runs it again.
	static void Rerun(ConstructorInfo cctor)
	{
		DynamicMethod m = new DynamicMethod("rerun", null, Type.EmptyTypes, cctor.DeclaringType.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Call, cctor);
		il.Emit(OpCodes.Ret);
		((Action)m.CreateDelegate(typeof(Action)))();
	}

	// A fresh start for the Game assembly: empty engine, no tweens, every static field of every
	// src type back to its default and then re-initialised by the type's own static constructor.
	public static void ResetGame()
	{
		UnityEngine.Engine.Reset();
		Holoville.HOTween.HOTween.Kill();
		foreach (Type type in typeof(ApplicationFactory).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
		}
	}
}
