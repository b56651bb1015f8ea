/*
 * Search configuration made up of the type to search, an optional service type, an optional where
 * string and a multiple-selection flag. The constructors chain so that each one sets only what its
 * arguments supply. Anything that is not passed in stays null or false, and the where string is
 * stored exactly as given.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public sealed class ConfiguracaoPesquisa
    {
        public ConfiguracaoPesquisa() { }
        public ConfiguracaoPesquisa(Type tipo) 
        {
            this.tipo = tipo;
        }
        public ConfiguracaoPesquisa(Type tipo, Type tipoServico) 
        {
            this.tipo = tipo;
            this.tipoServico = tipoServico;
        }
        public ConfiguracaoPesquisa(Type tipo, string where) : this(tipo) 
        {
            this.where = where;
        }
        public ConfiguracaoPesquisa(Type tipo, Type tipoServico, string where, bool selecaoMultipla) : this(tipo, tipoServico) 
        {
            this.where = where;
            this.selecaoMultipla = selecaoMultipla;
        }

        public Type tipo { get; set; }
        public Type tipoServico { get; set; }
        public bool selecaoMultipla { get; set; }
        public string where { get; set; }
    }
}
