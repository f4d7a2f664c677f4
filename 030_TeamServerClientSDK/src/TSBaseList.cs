/*
 * Wraps CollectionBase's untyped List as a list of T tied to an owner of type P fixed at
 * construction; reads cast stored objects back to T, and only this assembly or subclasses can add.
 */
using System;
using System.Collections;

namespace TeamServer.Client.SDK
{
    public class TSBaseList<T, P> : CollectionBase
    {
        public const int UNSPECIFIED = -1;

        protected P parent;

        public P Parent
        {
            get { return parent; }
        }

        protected internal TSBaseList( P parent )
        {
            this.parent = parent;
        }

        public virtual T this[int index]
        {
            get { return (T) List[index]; }
            set
            {
                // Null is refused with a general Exception, so a slot cannot be emptied through
                // the indexer.
                if ( value != null )
                {
                    List[index] = value;
                }
                else
                {
                    throw new Exception( "Object of unsupported type." );
                }
            }
        }

        public virtual int IndexOf( T item )
        {
            return List.IndexOf( item );
        }

        protected internal virtual T Add( T item )
        {
            List.Add( item );

            return item;
        }

        public virtual void Remove( T item )
        {
            int index = IndexOf( item );
            // IndexOf yields -1 for an absent item, so removing one not in the list does nothing.
            if ( index >= 0 && index < List.Count )
            {
                RemoveAt( index );
            }
        }

        public virtual void RemoveAt( int index )
        {
            List.RemoveAt( index );
        }
    }
}
