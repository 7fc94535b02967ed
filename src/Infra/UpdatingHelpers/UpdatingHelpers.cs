// Namespace only imported by the billing-queue view models; nothing in it is used.
namespace Infra.UpdatingHelpers { }
