using Belnotro.AppCloud;

namespace Belnotro.ServiceModel
{
}
