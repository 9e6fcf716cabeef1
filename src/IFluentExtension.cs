/*
 * Empty marker interface, implemented by the file and cascading providers.
 */
namespace Configuration {
    public interface IFluentExtension {
    }
}
