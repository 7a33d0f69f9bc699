using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FairyGUI;
using Xunit;

[Collection("Game")]
public class ViewTests {
    /// <summary>
    /// Every component of every view, made after all binders' BindAll, is of its generated class
    /// where it has one, with every field its ConstructFromXML binds set to the declared type. A
    /// class whose creation starts game logic (EducationNode and the like) is checked on the object
    /// the running game made through CreateObject, so the shared game is not disturbed; the rest
    /// are made here and disposed at once.
    /// </summary>
    [Fact]
    public void EveryViewComponentBindsItsFields() {
        Assembly game = typeof(SceneName).Assembly;
        foreach (MethodInfo bind in game.GetTypes().Select(t => t.GetMethod("BindAll", BindingFlags.Public | BindingFlags.Static)).Where(m => m != null)) {
            bind.Invoke(null, null);
        }
        var classes = game.GetTypes().Where(t => typeof(GObject).IsAssignableFrom(t))
            .Select(t => (url: t.GetField("URL")?.GetRawConstantValue() as string, type: t)).Where(c => c.url != null)
            .ToDictionary(c => c.url, c => c.type);
        var onStage = new Dictionary<Type, GObject>();
        Collect(GRoot.inst, onStage);
        var faults = new List<string>();
        int generated = 0;
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "UI"), "*.xml")) {
            UIPackage pkg = UIPackage.AddPackage(Path.GetFileNameWithoutExtension(file));
            foreach (PackageItem item in pkg.GetItems()) {
                string where = pkg.name + "/" + item.name;
                classes.TryGetValue("ui://" + pkg.id + item.id, out Type type);
                GObject obj = null;
                bool made = type == null || !onStage.TryGetValue(type, out obj);
                if (made) {
                    try {
                        obj = UIPackage.CreateObject(pkg.name, item.name);
                    } catch (Exception e) {
                        faults.Add(where + ": " + e.GetBaseException().Message);
                        continue;
                    }
                }
                if (obj == null || (type != null && obj.GetType() != type)) {
                    faults.Add(where + ": made " + obj?.GetType().Name + ", bound " + type?.Name);
                } else if (type != null) {
                    generated++;
                    foreach (FieldInfo f in BoundFields(type)) {
                        object value = f.GetValue(obj);
                        if (!f.FieldType.IsInstanceOfType(value)) {
                            faults.Add(where + "." + f.Name + " is " + (value?.GetType().Name ?? "null"));
                        }
                    }
                }
                if (made) {
                    obj?.Dispose();
                }
            }
        }
        Assert.True(faults.Count == 0, string.Join("\n", faults));
        Assert.True(generated > 100, "generated classes checked: " + generated);
    }

    /// <summary>The fields of type that its ConstructFromXML stores to (stfld in its IL).</summary>
    private static IEnumerable<FieldInfo> BoundFields(Type type) {
        MethodInfo construct = type.GetMethod("ConstructFromXML", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        byte[] il = construct?.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
        var fields = new HashSet<FieldInfo>();
        for (int i = 0; i + 4 < il.Length; i++) {
            int token = BitConverter.ToInt32(il, i + 1);
            if (il[i] == 0x7D && token >> 24 == 0x04 && type.Module.ResolveField(token) is FieldInfo f && f.DeclaringType == type) {
                fields.Add(f);
            }
        }
        return fields;
    }

    private static void Collect(GObject obj, Dictionary<Type, GObject> found) {
        found.TryAdd(obj.GetType(), obj);
        if (obj is GComponent com) {
            for (int i = 0; i < com.numChildren; i++) {
                Collect(com.GetChildAt(i), found);
            }
        }
    }
}
