/*
 * Owns the trigger and track collections and a factory with a maker for each trigger class. Each
 * maker builds its class through Activator, passing this system as the constructor argument, which
 * matches the trigger constructors that take an ITriggerSystem. Services are resolved through
 * ServiceProvider, which has to be assigned from outside before GetService is called.
 */
namespace Telterex.Framework.Granny.Trigger
{
    using Telterex.Framework.Trigger;
    using System;

    public class GrannyTriggerSystem : ITriggerSystem, ITagProvider, IServiceProviderProvider
    {
        /// <summary>
        /// Generic maker that creates T by reflection and names it from its DataName attribute.
        /// </summary>
        private class TriggerMaker<T> : IMaker where T : ITrigger
        {
            private ITriggerSystem owner;

            public TriggerMaker(ITriggerSystem owner)
            {
                this.owner = owner;
            }

            public object Make()
            {
                // The parameterless form passes the owning system as the only constructor
                // argument.
                return Make(new object[] { owner });
            }
            public object Make(params object[] args)
            {
                // A null array falls back to Make(), which supplies the owner. Any other array is
                // passed as it is and has to match a constructor of T.
                if (args == null)
                {
                    return Make();
                }
                return Activator.CreateInstance(typeof(T), args);
            }

            public string Name
            {
                get
                {
                    // For example, GrannyTriggerEffect yields "FTimedTriggerEffect". A class
                    // without DataName falls back to its type name.
                    var attr = ReflectionHelper.GetAttribute<DataNameAttribute>(Type);
                    if (attr == null)
                    {
                        return typeof(T).Name;
                    }
                    return (attr.Name);
                }
            }
            public Type Type
            {
                get
                {
                    return typeof(T);
                }
            }

        }

        public GrannyTriggerSystem()
        {
            Triggers = new TriggerCollection();
            Tracks = new TriggerTrackCollection();

            TriggerFactory = new Factory<ITrigger>();
            // Five trigger classes are registered here, so a new trigger class needs its own maker
            // added here to be made by the factory.
            TriggerFactory.Add(new TriggerMaker<GrannyTriggerEffect>(this));
            TriggerFactory.Add(new TriggerMaker<GrannyTriggerSound>(this));
            TriggerFactory.Add(new TriggerMaker<GrannyTriggerTransfer>(this));
            TriggerFactory.Add(new TriggerMaker<GrannyTriggerAction>(this));
            TriggerFactory.Add(new TriggerMaker<GrannyTriggerStopSound>(this));
        }

        #region ITriggerSystem implementation
        public TriggerCollection Triggers { get; private set; }
        public TriggerTrackCollection Tracks { get; private set; }
        #endregion
        #region ITagProvider Interfaces
        public object Tag { get; set; }
        #endregion

        #region IMakerProvider Interfaces
        public Factory<ITrigger> TriggerFactory { get; private set; }
        #endregion
        #region IServiceProvider Interfaces
        public IServiceProvider ServiceProvider { get; set; }
        #endregion
        #region IServiceProviderProvider Interfaces
        public T GetService<T>()
        {
            // A null ServiceProvider throws here, and the result is cast directly to T.
            return (T)ServiceProvider.GetService(typeof(T));
        }
        #endregion
    }


}
