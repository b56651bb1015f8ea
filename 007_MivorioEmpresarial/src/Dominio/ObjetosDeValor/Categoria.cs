/*
 * Recursive category tree node: a Categoria can hold child Categorias, untyped attribute objects
 * and suggestion entries, and all of these lists start null.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class Categoria
    {
        public List<Object> Atributos { get; set; }
        public List<Categoria> Categorias { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public List<CategoriaSugestoes> CategoriaSugestoes { get; set; }
    }
}
