/*
 * Owns a TCP listener and the thread that serves it, and tears them down: Stop, reached directly
 * or through Dispose, clears the running flag, stops the listener, waits for the thread to finish,
 * then drops both references.
 */
using System;
using System.Linq;
using ATL;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;

internal class CEthernet : IDisposable

{

    private bool running;

    private TcpListener pListener;

    private Thread pSocketThread;



    public CEthernet()

    {

        this.running = false;

        this.pListener = null;

        this.pSocketThread = null;

    }



    private void Cleanup()

    {

        this.Stop();

    }



    public void Stop()

    {

        // Because of this flag, only the first Stop or Dispose call does anything; later calls
        // return at once.
        if (this.running)

        {

            this.running = false;

            this.pListener.Stop();

            this.pSocketThread.Join();

            this.pListener = null;

            this.pSocketThread = null;

        }

    }



    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)

    {

        if (disposing)

        {

            this.Cleanup();

        }

    }



    public void Dispose()

    {

        this.Dispose(true);

        GC.SuppressFinalize(this);

    }

}
