/*
 * Defines a factory contract keyed by type strings, where each builder reports its own Type and
 * builds objects either with no arguments or with constructor values passed through. The factory
 * exposes the registered builders and their type names.
 */
using System;
using System.Collections.Generic;

namespace ZennoLin.Data {
    public interface IBaseFactory<TObj,TBuilder> where TBuilder: IBaseBuilder<TObj> {
        void AddBuilder(TBuilder builder);
        void AddBuilder(TBuilder builder,bool replace);
        TBuilder GetBuilder(string type);
        TObj Create(string type);
        TObj Create(string type, object[] constructorValues);
        ICollection<TBuilder> GetAllBuilders();
        ICollection<string> GetAllBuilderTypes();

    }
    public interface IBaseBuilder<T> {
        T Build();
        T Build(object[] constructorValues);
        string Type { get;}
    }
    
}
