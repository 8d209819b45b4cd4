// Stand-in for StrangeIoC's injection attributes, which the library declares in the global namespace.
using System;

/// <summary>
/// Marks a property to be set by the injector; a name picks a named binding.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
    public Inject()
    {
    }

    public Inject(object n)
    {
        Name = n;
    }

    public object Name { get; private set; }
}

/// <summary>
/// Marks a method that the injector calls after it has set the [Inject] properties.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}
