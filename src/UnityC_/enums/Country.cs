/// <summary>
/// Thirty countries numbered from zero; Max follows, so its value thirty equals their count.
/// </summary>
public enum Country
{
    Argentina = 0, Austria, Belgium, Brazil, China, Croatia, Czech_Republic, Denmark, England, France, Germany, Greece, Italy,
    Japan, Mexico, Netherlands, Poland, Portugal, ROI, Romania, Russia, Scotland, Serbia, Spain, Sweden, Switzerland, Turkey, Ukraine, US, Wales, Max
}
