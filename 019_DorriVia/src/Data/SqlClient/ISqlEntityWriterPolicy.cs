namespace DorriVia.Data.SqlClient
{
   using System;
   using System.Collections.Generic;
   using System.Data.SqlClient;

   /// <summary>
   /// Defines a policy with which a sql entity writer can write entities of the same CLR type
   /// </summary>
   internal interface ISqlEntityWriterPolicy
   {
      /// <summary>
      /// Gets the CLR type of the entity that the policy writes
      /// </summary>
      Type EntityType { get; }

      /// <summary>
      /// Inserts/updates entities according to the supplied collection of entity info containers & pushes loaded object name
      /// & line ID stacks into the context as each is traversed based on loaded object name & line ID - notifies subscribed
      /// users upon completion/partial completion with errors
      /// </summary>
      void InsertOrUpdateEntities
      (
         EntityWriteContext context,
         SqlCrudHelper helper,
         SqlTransaction transaction,
         IDictionary<Type, ISet<EntityWriteInfo>> allEntities,
         ICollection<EntityWriteInfo> entitiesInfo
      );

      /// <summary>
      /// Inserts/updates entities according to the supplied collection of entity info containers & pushes loaded object name
      /// & line ID stacks into the context as each is traversed based on loaded object name & line ID - notifies subscribed
      /// users upon completion/partial completion with errors
      /// </summary>
      void InsertOrUpdateEntities
      (
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo
      );

      /// <summary>
      /// Inserts/updates the given entity & pushes loaded object name & line ID (if supplied) into the context - notifies
      /// subscribed users on failure
      /// </summary>
      void InsertOrUpdateEntity
      (
         EntityWriteContext context,
         SqlCrudHelper helper,
         SqlTransaction transaction,
         Entity entity
      );

      /// <summary>
      /// Deletes the entities described by the supplied collection of entity info containers
      /// </summary>
      void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo);

      /// <summary>
      /// Deletes the given entity
      /// </summary>
      void DeleteEntity(SqlCrudHelper helper, SqlTransaction transaction, Entity entity);
   }
}
