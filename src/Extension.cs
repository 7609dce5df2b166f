/*
 * Closes a form after an awaited delay, without blocking the calling thread meanwhile.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

public static class Extension
{
    public static async Task CloseAfterDelay(this Form form, int millisecondsDelay)
    {
        await Task.Delay(millisecondsDelay);
        form.Close();
    }
}
