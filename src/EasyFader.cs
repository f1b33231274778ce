/*
 * Draws a full-screen tinted texture over the GUI and animates its alpha between 0 and 1, running
 * an optional callback when the alpha reaches either end. The static FadeIn and FadeOut overloads
 * create one EasyFader on its own GameObject when none exists, then pass their arguments to
 * FadeInOut, which stores color, texture, direction and callbacks on that shared instance. OnGUI
 * then steps the alpha on each call, stops at a bound, runs the stored callbacks, and keeps
 * drawing the overlay at the current alpha afterwards. FadeIn raises alpha toward 1 so the overlay
 * covers the screen; FadeOut lowers it toward 0 so the scene shows through.
 */
using UnityEngine;

public class EasyFader : MonoBehaviour
{
    /// <summary>
    /// Argument handed to FunctionObj when it runs; FadeInOut sets it in the same step as
    /// FunctionObj.
    /// </summary>
    private object       objCallback;
    /// <summary>
    /// Direction of the alpha change, +1 for FadeIn and -1 for FadeOut; OnGUI multiplies the
    /// per-call step by it.
    /// </summary>
    private int          fadeDir   = 1;
    /// <summary>
    /// Texture actually drawn: the caller's texture, or the cached white one when none was given.
    /// </summary>
    private Texture      uitexture;
    private Color        uicolor;
    private float        duration;
    /// <summary>
    /// Current overlay opacity, kept within 0..1 by OnGUI; it carries over from one fade to the
    /// next unless startOver resets it.
    /// </summary>
    private float        alpha;
    /// <summary>
    /// True while a fade is in progress; cleared when alpha reaches 0 or 1, after which alpha stays
    /// put until the next FadeInOut.
    /// </summary>
    private bool         Started;

    /// <summary>
    /// Read by Awake to pick the starting alpha of a newly created fader, so the first fade begins
    /// at the end it moves away from: 0 before a fade in, 1 before a fade out.
    /// </summary>
    private static bool  StartFadeIn;
    /// <summary>
    /// The single shared fader, set in Awake and used by every static call.
    /// </summary>
    private static EasyFader instance;

    public delegate void Callback();
    public delegate void CallbackObj(object obj);

    private Callback       Function;
    private CallbackObj    FunctionObj;
    /// <summary>
    /// White texture created on the first call without a texture and reused afterwards.
    /// </summary>
    private Texture        texture;

    /// <summary>
    /// Unity runs Awake during AddComponent, so instance is already set when CreateFader returns
    /// and FadeInOut can use it straight away.
    /// </summary>
    void     Awake() { instance = this;  if (StartFadeIn) alpha = 0; else alpha = 1;}

    public static void FadeOut(Color color, float duration) 
    {
        // The fader is created only when none exists; with an existing one the fade continues from
        // its current alpha unless startOver is true.
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, false, null, null, null);
    }
    public static void FadeOut(Color color, float duration, bool startOver)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, null, null, null);
    }
    public static void FadeOut(Color color, float duration, Callback callback)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, false, callback, null, null);
    }
    public static void FadeOut(Color color, float duration, bool startOver, Callback callback)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, callback, null, null);
    }
    public static void FadeOut(Color color, float duration, CallbackObj callback)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, false, null, callback, null);
    }
    public static void FadeOut(Color color, float duration, bool startOver, CallbackObj callback)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, null, callback, null);
    }

    //FadeOut with texture    
    public static void FadeOut(Color color, float duration, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, false, null, null, texture);
    }
    public static void FadeOut(Color color, float duration, bool startOver, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, null, null, texture);
    }
    public static void FadeOut(Color color, float duration, Callback callback, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}

        FadeInOut(-1, color, duration, false, callback, null, texture);
    }
    public static void FadeOut(Color color, float duration, bool startOver, Callback callback, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, callback, null, texture);
    }
    public static void FadeOut(Color color, float duration, CallbackObj callback, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, false, null, callback, texture);
    }
    public static void FadeOut(Color color, float duration, bool startOver, CallbackObj callback, Texture texture)
    {
        if(instance == null) {StartFadeIn = false; CreateFader();}
        FadeInOut(-1, color, duration, startOver, null, callback, texture);
    }

    public static void FadeIn(Color color, float duration)
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, null, null, null);
    }
    public static void FadeIn(Color color, float duration, bool startOver) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, null, null, null);
    }
    public static void FadeIn(Color color, float duration, Callback callback) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, callback, null, null);
    }
    public static void FadeIn(Color color, float duration, bool startOver, Callback callback) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, callback, null, null);
    }
    public static void FadeIn(Color color, float duration, CallbackObj callback) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, null, callback, null);
    }
    public static void FadeIn(Color color, float duration, bool startOver, CallbackObj callback) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, null, callback, null);
    }

    public static void FadeIn(Color color, float duration, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, null, null, texture);
    }
    public static void FadeIn(Color color, float duration, bool startOver, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, null, null, texture);
    }
    public static void FadeIn(Color color, float duration, Callback callback, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, callback, null, texture);
    }
    public static void FadeIn(Color color, float duration, bool startOver, Callback callback, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, callback, null, texture);
    }
    public static void FadeIn(Color color, float duration, CallbackObj callback, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, false, null, callback, texture);
    }
    public static void FadeIn(Color color, float duration, bool startOver, CallbackObj callback, Texture texture) 
    {
        if(instance == null) {StartFadeIn = true; CreateFader();}
        FadeInOut(1, color, duration, startOver, null, callback, texture);
    }


    /// <summary>
    /// Callers must make sure instance exists first, which every public overload does. A call
    /// during a running fade overwrites its color, duration, direction and texture at once.
    /// </summary>
    private static void FadeInOut(int Fade, Color color, float duration, bool startOver, Callback callback, CallbackObj callbackObj, Texture texture)
    {
        instance.uicolor = color;
        instance.duration = duration;
        instance.fadeDir = Fade;

        // With no texture given, the white texture made on the first such call is kept and tinted
        // by uicolor when drawn.
        if(texture != null) instance.uitexture  = texture;
        else
        {
            if(instance.texture == null) instance.texture = CreateTexture();
            instance.uitexture  = instance.texture;
        }

        instance.Started = true;

        // startOver jumps alpha to the start end, 1 for a fade out and 0 for a fade in; without
        // it, FadeIn called at alpha 0.4 climbs from 0.4.
        if(startOver)
        {
            if(Fade == -1) instance.alpha = 1;
            else instance.alpha = 0;
        }

        // Only non-null callbacks are stored, so a call without one leaves a callback from an
        // earlier, unfinished fade in place to fire at the next bound.
        if(callback != null) instance.Function = callback;
        if(callbackObj != null) {
            instance.FunctionObj = callbackObj;
            instance.objCallback = callbackObj;
        } 
    }

    void OnGUI()
    {
        if(Started)
        {
            // Each call moves alpha by 0.5 / duration times the frame time: with duration 2 and
            // deltaTime 0.02 the step is 0.005, so a full sweep from 1 to 0 takes 200 calls.
            alpha += ( 0.5f / duration ) * Time.deltaTime * fadeDir;
            alpha = Mathf.Clamp01 (alpha);
            // Because alpha was just clamped, reaching a bound is an exact 0 or 1 and ends the
            // fade.
            if (alpha >= 1 || alpha <= 0) 
            {
                Started = false;
                // The plain callback runs before FunctionObj when both are set.
                if(Function != null) 
                {
                    Function();
                    Function = null;
                }
                if(FunctionObj != null)
                {
                    // Cleared before running, so a fade that the callback starts keeps its own.
                    CallbackObj callbackObj = FunctionObj;
                    FunctionObj = null;
                    callbackObj(instance.objCallback);
                }
            }
        }

        if (alpha < 1 || alpha >= 0) 
        {
            // The overlay is drawn on each OnGUI call, also after the fade has ended, using the
            // final alpha: fully covering at 1, invisible at 0.
            uicolor.a = alpha; 
            GUI.color = uicolor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), uitexture);
        }
    }

    private static void CreateFader()
    {
        GameObject Faderobj = new GameObject("EasyFader");
        Faderobj.AddComponent<EasyFader>();
    }
    /// <summary>
    /// Builds a 1×1 white texture; drawn under GUI.color, the white pixel takes the tint and alpha
    /// of uicolor across the whole screen rectangle.
    /// </summary>
    private static Texture2D CreateTexture ()
    {
        var texture = new Texture2D (1, 1);
        texture.SetPixel (0, 0, Color.white);
        texture.SetPixel (1, 0, Color.white);
        texture.SetPixel (0, 1, Color.white);
        texture.SetPixel (1, 1, Color.white);
        texture.Apply ();
        return texture;
    }
}
