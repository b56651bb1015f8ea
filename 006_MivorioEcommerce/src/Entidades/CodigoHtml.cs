/*
 * Plain data holder for a block of HTML content. It carries its codes, the content text, creation
 * and change timestamps and a description, plus three enum values that say where and as what kind
 * of object it is published.
 */
using Mivorio.Ecommerce.Enumeradores;
using System;

namespace Mivorio.Ecommerce.Entidades
{
    public class CodigoHtml
    {
        public string Caminho { get; set; }

        public int Codigo { get; set; }

        public int CodigoExterno { get; set; }

        public string Conteudo { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataModificacao { get; set; }

        public string Descricao { get; set; }

        public LocalPublicacao LocalPublicacao { get; set; }

        public PaginaPublicacao PaginaPublicacao { get; set; }

        public TipoObjetoPersonalizado TipoObjetoPersonalizado { get; set; }
    }
}
