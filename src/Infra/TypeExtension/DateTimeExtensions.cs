using System;

namespace Infra.TypeExtension {
  public static class DateTimeExtensions {
    /// <summary>A data em UTC: a local é convertida; a sem indicação (como chega do servidor) é tomada como já em UTC.</summary>
    public static DateTime ToUtc(this DateTime data) =>
      data.Kind == DateTimeKind.Local ? data.ToUniversalTime() : DateTime.SpecifyKind(data, DateTimeKind.Utc);
  }
}
