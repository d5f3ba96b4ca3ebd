/*
 * Checks that server change notices handled by a registration object are raised again in two ways.
 * They become that instance's own events and also a static PropertyChanged that names the property
 * and has the instance as its sender. The handlers are private, so they are invoked by name
 * through reflection on an object built without its constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Intel.STC.Registration;
using Xunit;

namespace stcapi_clr.Tests
{
    public class IdentityRegistrationTests
    {
        [Fact]
        public void ServerChangeNoticesReachTheInstanceEventsAndTheSharedPropertyChanged()
        {
            // The registration server cannot run here: its notices are delivered to the handlers
            // the constructor attaches, as the server would.
            var registration = (STCIdentityRegistration)FormatterServices.GetUninitializedObject(typeof(STCIdentityRegistration));
            var names = new List<string>();
            registration.ScreenNameChanged += name => names.Add(name);
            var changed = new List<string>();
            // The static event is shared by every registration, so the listener keeps only notices
            // sent by this instance.
            PropertyChangedEventHandler listener = (sender, e) => { if (sender == registration) changed.Add(e.PropertyName); };
            STCIdentityRegistrationUtilities.PropertyChanged += listener;
            try
            {
                Deliver(registration, "_registrationObject_ScreenNameChanged", "Alice");
                Deliver(registration, "_registrationObject_DeviceNameChanged", "PC-1");
                Deliver(registration, "_registrationObject_AvatarChanged");
            }
            finally
            {
                // Detaching in finally keeps the static subscription from outliving the test.
                STCIdentityRegistrationUtilities.PropertyChanged -= listener;
            }

            Assert.Equal(new[] { "Alice" }, names);
            // Only ScreenNameChanged is subscribed here, so names holds one value, while all three
            // notices show up in order as property names.
            Assert.Equal(new[] { "ScreenName", "DeviceName", "Avatar" }, changed);
        }

        /// <summary>
        /// Looks up a private instance handler by name and invokes it with the given arguments.
        /// </summary>
        private static void Deliver(STCIdentityRegistration registration, string handler, params object[] args)
        {
            typeof(STCIdentityRegistration).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(registration, args);
        }
    }
}
