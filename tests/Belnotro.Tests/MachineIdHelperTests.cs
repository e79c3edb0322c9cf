using System;
using Xunit;

namespace Belnotro.Tests
{
    public class MachineIdHelperTests
    {
        [Fact]
        public void TheMachineIdSetIsTheOneReadBack()
        {
            Guid previous = MachineIdHelper.Get();
            try
            {
                Guid machineId = Guid.NewGuid();
                MachineIdHelper.Set(machineId);
                Assert.Equal(machineId, MachineIdHelper.Get());
            }
            finally
            {
                // The machine id outlives the test, so the value read first is put back even when
                // an assertion fails.
                MachineIdHelper.Set(previous);
            }
        }
    }
}
