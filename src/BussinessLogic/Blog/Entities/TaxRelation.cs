/*
 * Links an object, by its Guid, to a tax entry, by TaxID, with an integer Order. Nothing here
 * checks that either identifier exists.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    public class TaxRelation
    {
        private Guid _ObjectID;

        public Guid ObjectID
        {
            get { return _ObjectID; }
            set { _ObjectID = value; }
        }
        private Guid _TaxID;

        public Guid TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; }
        }
        private int _Order;

        public int Order
        {
            get { return _Order; }
            set { _Order = value; }
        }
    }
}
