using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Belnotro.AppCloud
{
    /// <summary>
    /// Sends each request of the channels below it with no synchronization context on the calling
    /// thread. Under Mono 6.8 a call made from the main window's thread could otherwise hang until
    /// the send timeout: Mono's HttpWebRequest may start its response wait on the calling thread
    /// and await there without ConfigureAwait(false) (MyGetResponseAsync), so the end of the call is
    /// posted to the window's WindowsFormsSynchronizationContext, whose thread is blocked waiting
    /// for that very call.
    /// </summary>
    internal class ContextFreeRequestBindingElement : BindingElement
    {
        public override BindingElement Clone()
        {
            return new ContextFreeRequestBindingElement();
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            // Only the request-channel shape is offered, and only when the elements below can
            // build it too.
            return typeof(TChannel) == typeof(IRequestChannel) && context.CanBuildInnerChannelFactory<TChannel>();
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // The cast holds because CanBuildChannelFactory admits IRequestChannel alone.
            return (IChannelFactory<TChannel>)new Factory(context.BuildInnerChannelFactory<IRequestChannel>());
        }

        private class Factory : ChannelFactoryBase<IRequestChannel>
        {
            private readonly IChannelFactory<IRequestChannel> m_inner;

            public Factory(IChannelFactory<IRequestChannel> inner)
            {
                m_inner = inner;
            }

            protected override IRequestChannel OnCreateChannel(EndpointAddress address, Uri via)
            {
                // Each wrapper gets a fresh inner channel and has this factory as its manager,
                // which supplies its default timeouts.
                return new Channel(this, m_inner.CreateChannel(address, via));
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                m_inner.Open(timeout);
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return m_inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                m_inner.EndOpen(result);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                // The base closes the channels this factory made, and with them their inner
                // channels, before the inner factory closes.
                base.OnClose(timeout);
                m_inner.Close(timeout);
            }

            protected override void OnAbort()
            {
                base.OnAbort();
                m_inner.Abort();
            }
        }

        private class Channel : ChannelBase, IRequestChannel
        {
            private readonly IRequestChannel m_inner;

            public Channel(ChannelManagerBase manager, IRequestChannel inner)
                : base(manager)
            {
                m_inner = inner;
            }

            public EndpointAddress RemoteAddress
            {
                get { return m_inner.RemoteAddress; }
            }

            public Uri Via
            {
                get { return m_inner.Via; }
            }

            public Message Request(Message message)
            {
                return Request(message, DefaultSendTimeout);
            }

            public Message Request(Message message, TimeSpan timeout)
            {
                SynchronizationContext context = SynchronizationContext.Current;
                // With no context set, a continuation the inner stack posts back runs on the
                // thread pool. It is not queued to a window thread that is blocked right here
                // waiting for this reply.
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    return m_inner.Request(message, timeout);
                }
                finally
                {
                    // Restored in finally so the caller's thread keeps its own context, or null,
                    // after a reply, a timeout or an exception.
                    SynchronizationContext.SetSynchronizationContext(context);
                }
            }

            public IAsyncResult BeginRequest(Message message, AsyncCallback callback, object state)
            {
                return BeginRequest(message, DefaultSendTimeout, callback, state);
            }

            /// <summary>
            /// Passed through with the caller's synchronization context left as it is.
            /// </summary>
            public IAsyncResult BeginRequest(Message message, TimeSpan timeout, AsyncCallback callback, object state)
            {
                return m_inner.BeginRequest(message, timeout, callback, state);
            }

            public Message EndRequest(IAsyncResult result)
            {
                return m_inner.EndRequest(result);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                m_inner.Open(timeout);
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return m_inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                m_inner.EndOpen(result);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                m_inner.Close(timeout);
            }

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return m_inner.BeginClose(timeout, callback, state);
            }

            protected override void OnEndClose(IAsyncResult result)
            {
                m_inner.EndClose(result);
            }

            protected override void OnAbort()
            {
                m_inner.Abort();
            }
        }
    }
}
