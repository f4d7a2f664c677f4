/*
 * Provides a static event that announces user changes (created, enabled, disabled) together with a
 * connection object. ReleaseAutoAssignEvent raises it by calling each subscribed handler through
 * reflection. Subscribers are static, so every container shares them.
 */
using System;
using System.Data.SqlClient;
using TeamServer.Server.Licenses;
using System.Security.Cryptography;

namespace TeamServer.Server.Licenses {
    public abstract class LicensesContainer {

        //----------------------------//
        #region AutoAssign Support ***

        public delegate void EventAutoAssignHandler (int userID, AutoAssignEventsEnum eventType, object connection);

        public enum AutoAssignEventsEnum {
            UserCreated,
            UserEnabled,
            UserDisabled
        }

        public static EventAutoAssignHandler AssignedEventHandler;

        public static event EventAutoAssignHandler OnAutoAssignEvent;

        /// <summary>
        /// Each handler is invoked through MethodInfo.Invoke in invocation-list order, so an
        /// exception from a handler comes out wrapped in TargetInvocationException and stops the
        /// remaining handlers.
        /// </summary>
        public static void ReleaseAutoAssignEvent(int userID, AutoAssignEventsEnum eventType, object connection) {
            if (OnAutoAssignEvent != null) {

                #region throw the event
                Delegate[] invokers = OnAutoAssignEvent.GetInvocationList();

                foreach (Delegate invoker in invokers) {
                    System.Reflection.MethodInfo method = invoker.Method;

                    method.Invoke(invoker.Target, new object[] { userID, eventType, connection });
                }
                #endregion
            }
        }

        #endregion
        //----------------------------//
    }
}
