/*
 * Attribute holding a table name and a field name, set only by its constructor. It has no
 * AttributeUsage, so it can go on any target, once per member.
 */
using System;

namespace Mivorio.Mapper.Anotacoes
{
    public class ChaveEstrangeira : Attribute
    {
        public string NomeTabela { get; private set; }

        public string NomeCampo { get; private set; }

        public ChaveEstrangeira(string nomeTabela, string nomeCampo)
        {
            NomeTabela = nomeTabela;
            NomeCampo = nomeCampo;
        }
    }
}
