// Stand-in for the iGUI library, which can't run here: its elements with the members the game's
// code calls (animations land at their end value at once), and the part of iGUI's root that fills
// a code class's element fields and calls a click handler by name, for the host and the tests.
using System;
using System.Reflection;
using UnityEngine;

namespace iGUI
{
    public class iGUIElement
    {
        public string name;
        public bool enabled = true;
        // True once the code has shown or hidden the element.
        public bool enabledSet;
        public bool passive;
        public GUIContent label = new GUIContent();
        public GUIStyle style = new GUIStyle();
        public Rect positionAndSize;
        public float opacity = 1.0f;
        public float scale = 1.0f;
        public float rotation;
        public Color color;

        public void setEnabled(bool value) { enabled = value; enabledSet = true; }
        public void setOpacity(float value) { opacity = value; }
        public void fadeTo(float value, float time) { opacity = value; }
        public void setPosition(Vector2 pos) { positionAndSize.x = pos.x; positionAndSize.y = pos.y; }
        public void positionTo(Vector2 pos, float time) { setPosition(pos); }
        public void moveTo(Rect rect, float time) { positionAndSize = rect; }
        public void setScale(float value) { scale = value; }
        public void scaleTo(float value, float time) { scale = value; }
        public void setRotation(float value) { rotation = value; }
        public void setColor(Color value) { color = value; }
    }

    public class iGUIContainer : iGUIElement
    {
    }

    public class iGUIButton : iGUIElement
    {
    }

    public class iGUILabel : iGUIElement
    {
    }

    public class iGUIImage : iGUIElement
    {
        public Texture image;
    }

    public class iGUIProgressBar : iGUIElement
    {
        public float value;
    }

    public class iGUIIntHorizontalSlider : iGUIElement
    {
        public int value;

        public void setValueSilent(int newValue) { value = newValue; }
    }

    public static class iGUIRoot
    {
        // One new element for each element field of the code class.
        public static void Fill(object code)
        {
            foreach (FieldInfo field in code.GetType().GetFields())
            {
                if (typeof(iGUIElement).IsAssignableFrom(field.FieldType))
                {
                    iGUIElement element = (iGUIElement)Activator.CreateInstance(field.FieldType);
                    element.name = field.Name;
                    field.SetValue(code, element);
                }
            }
        }

        // Calls a handler such as button88_ClickUp with its element, a new one when the code
        // holds no field of that name.
        public static void Call(object code, string handler)
        {
            MethodInfo method = code.GetType().GetMethod(handler);
            if (method == null)
                throw new ArgumentException("no handler " + handler + " on " + code.GetType().Name);
            string elementName = handler.Split('_')[0];
            FieldInfo field = code.GetType().GetField(elementName);
            object element = field != null ? field.GetValue(code) : Activator.CreateInstance(method.GetParameters()[0].ParameterType);
            ((iGUIElement)element).name = elementName;
            method.Invoke(code, BindingFlags.DoNotWrapExceptions, null, new object[] { element }, null);
        }
    }
}
