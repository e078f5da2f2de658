// Stand-in for the OpenGL renderer, which can't be had here: it draws text by printing a line.
internal partial class Module
{
    static float red, green, blue;

    public static unsafe void glColor3fv(float* v)
    {
        red = v[0];
        green = v[1];
        blue = v[2];
    }

    public static unsafe void hty(uint x, uint y, int font, int text)
    {
        Console.WriteLine($"text {text} font {font} at {x},{y} color {red} {green} {blue}");
    }
}
