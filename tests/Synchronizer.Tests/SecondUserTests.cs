using System;
using Shared.Tests;
using TeamServer.Client.SDK;
using Xunit;

namespace Synchronizer.Tests
{
    /// <summary>Another user's Synchronizer on the fixture of SynchronizerTests.</summary>
    public partial class SynchronizerTests
    {
        /// <summary>ann's first sign-in (in a domain of its own, as her Synchronizer is a process of its
        /// own) makes her local database with her person; her first synchronisation finds it there and
        /// keeps it, so that the next one finds it too.</summary>
        [Fact]
        public void AnotherUsersSynchronisationsSucceed()
        {
            Start();
            AsAnn(() =>
            {
                AppDomain program = AppDomain.CreateDomain("ann", null, AppDomain.CurrentDomain.SetupInformation);
                program.DoCallBack(AnnsSynchronisations);
                AppDomain.Unload(program);
                return 0;
            });
        }

        static void AnnsSynchronisations()
        {
            StandInSession.Join(Fixture.Root);
            TSSession.Connect(@"TeamServer\ann", "pw", ConnectionModeEnum.Online).AttachThreadToSession();
            Synchronize(SynchronizationManager.SynchronizeOnce);
            Synchronize(SynchronizationManager.SynchronizeOnce);
            Assert.NotNull(Local("SELECT ItemID FROM tsPersons WHERE ItemID = 1900"));
        }
    }
}
