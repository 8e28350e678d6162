// Stand-in for the map engine and renderer of the game's world builder: user-defined mod data
// formats (fields of type number, boolean, text or enumeration), emitted as real classes with
// one public property per field so that a PropertyGrid can edit them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace WorldBuilderEngine
{
	public class CustomField
	{
		public CustomField(Type fieldType, string name, object defaultValue)
		{
			FieldType = fieldType;
			Name = name;
			DefaultValue = defaultValue;
		}

		public Type FieldType { get; private set; }
		public string Name { get; private set; }
		/// <summary>For an enumeration: the member's index.</summary>
		public object DefaultValue { get; private set; }
	}

	public class CustomEnum
	{
		static int s_iCount;
		readonly ModuleBuilder m_Module;

		public CustomEnum(ModuleBuilder module)
		{
			m_Module = module;
		}

		public List<string> Members { get; } = new List<string>();

		/// <summary>A new enum type whose values 0..n-1 are the members.</summary>
		public Type GenerateType()
		{
			EnumBuilder builder = m_Module.DefineEnum("ModDataEnum" + Interlocked.Increment(ref s_iCount), TypeAttributes.Public, typeof(int));
			for (int i = 0; i < Members.Count; ++i)
				builder.DefineLiteral(Members[i], i);
			return builder.CreateType();
		}
	}

	public class CustomType
	{
		static int s_iCount;
		readonly List<CustomField> m_Fields;

		public CustomType(ModuleBuilder module)
		{
			Module = module;
			m_Fields = new List<CustomField>();
		}

		public CustomType(CustomType other)
		{
			Module = other.Module;
			m_Fields = new List<CustomField>(other.m_Fields);
		}

		internal ModuleBuilder Module { get; private set; }
		internal IEnumerable<CustomField> Fields { get { return m_Fields; } }

		public bool Empty { get { return m_Fields.Count == 0; } }
		public IEnumerable<string> FieldNames { get { return m_Fields.Select(f => f.Name).ToList(); } }

		public CustomField GetField(string name)
		{
			return m_Fields.Find(f => f.Name == name);
		}

		/// <summary>Adds the field, or replaces the one with the same name in its place.</summary>
		public void AddField(CustomField field)
		{
			int i = m_Fields.FindIndex(f => f.Name == field.Name);
			if (i >= 0)
				m_Fields[i] = field;
			else
				m_Fields.Add(field);
		}

		public void RemoveField(string name)
		{
			m_Fields.RemoveAll(f => f.Name == name);
		}

		/// <summary>A new class with one public read/write property per field.</summary>
		public Type GenerateType()
		{
			TypeBuilder type = Module.DefineType("ModData" + Interlocked.Increment(ref s_iCount), TypeAttributes.Public | TypeAttributes.Class);
			const MethodAttributes accessor = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;
			foreach (CustomField field in m_Fields)
			{
				FieldBuilder store = type.DefineField("m_" + field.Name, field.FieldType, FieldAttributes.Private);
				PropertyBuilder property = type.DefineProperty(field.Name, PropertyAttributes.None, field.FieldType, null);
				MethodBuilder get = type.DefineMethod("get_" + field.Name, accessor, field.FieldType, Type.EmptyTypes);
				ILGenerator il = get.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldfld, store);
				il.Emit(OpCodes.Ret);
				MethodBuilder set = type.DefineMethod("set_" + field.Name, accessor, null, new[] { field.FieldType });
				il = set.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_1);
				il.Emit(OpCodes.Stfld, store);
				il.Emit(OpCodes.Ret);
				property.SetGetMethod(get);
				property.SetSetMethod(set);
			}
			type.DefineDefaultConstructor(MethodAttributes.Public);
			return type.CreateType();
		}

		/// <summary>Writes every field's default into an instance of the generated type.</summary>
		public void Initialize(object data)
		{
			foreach (CustomField field in m_Fields)
				SetValue(data, field.Name, DefaultOf(field));
		}

		static object DefaultOf(CustomField field)
		{
			if (field.FieldType.IsEnum)
				return Enum.ToObject(field.FieldType, field.DefaultValue ?? 0);
			if (field.DefaultValue != null)
				return System.Convert.ChangeType(field.DefaultValue, field.FieldType);
			return field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType);
		}

		/// <summary>Copies into newData the values of oldData (made with oldFormat) for the fields that stay: same name and type (enumerations by member name).</summary>
		public void Convert(CustomType oldFormat, object oldData, object newData)
		{
			foreach (CustomField field in m_Fields)
			{
				CustomField old = oldFormat.GetField(field.Name);
				PropertyInfo from = old == null ? null : oldData.GetType().GetProperty(field.Name);
				if (from == null)
					continue;
				object value = from.GetValue(oldData, null);
				if (field.FieldType.IsEnum && old.FieldType.IsEnum)
				{
					string member = Enum.GetName(old.FieldType, value);
					if (member != null && Enum.GetNames(field.FieldType).Contains(member))
						SetValue(newData, field.Name, Enum.Parse(field.FieldType, member));
				}
				else if (field.FieldType == old.FieldType)
				{
					SetValue(newData, field.Name, value);
				}
			}
		}

		internal static void SetValue(object data, string name, object value)
		{
			data.GetType().GetProperty(name).SetValue(data, value, null);
		}
	}
}
