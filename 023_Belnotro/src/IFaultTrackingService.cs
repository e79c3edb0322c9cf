/*
 * Contract for a sink that accepts Fault records via RecordFault.
 */
namespace Belnotro {
  public interface IFaultTrackingService {
    void RecordFault(Fault request);
  }
}
