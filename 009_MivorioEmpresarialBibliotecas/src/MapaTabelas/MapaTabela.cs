/*
 * Maps keys of a struct, IConvertible type to a table name and its key field. Entries are
 * registered through Adicionar and read back with ObterTabela or ObterCampoChave. An unknown key
 * or an empty name raises MapaTabelaExcecao.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Bibliotecas.MapaTabelas.Excecoes;

namespace Mivorio.Empresarial.Bibliotecas.MapaTabelas
{
    public class MapaTabela<T> where T : struct, IConvertible
    {
        private readonly Dictionary<T, Tabela> _tabelas;

        public MapaTabela()
        {
            _tabelas = new Dictionary<T, Tabela>();
        }
        
        public string ObterTabela(T enumerador)
        {
            if (!_tabelas.TryGetValue(enumerador, out Tabela tabela))
                throw new MapaTabelaExcecao("Tabela não encontrada");
            return tabela.Nome;
        }

        public string ObterCampoChave(T enumerador)
        {
            if (!_tabelas.TryGetValue(enumerador, out Tabela tabela))
                throw new MapaTabelaExcecao("Campo não encontrado");
            return tabela.CampoChave;
        }

        public Tabela Adicionar(T enumerador, string nomeTabela, string campoChave)
        {
            if (string.IsNullOrEmpty(nomeTabela))
                throw new MapaTabelaExcecao("O nome da tabela é obrigatório");

            if (string.IsNullOrEmpty(campoChave))
                throw new MapaTabelaExcecao("O nome do campo é obrigatório");

            var tabela = new Tabela { Nome = nomeTabela, CampoChave = campoChave };
            // Dictionary.Add throws ArgumentException on a duplicate key, not MapaTabelaExcecao,
            // so each key can be registered only once.
            _tabelas.Add(enumerador, tabela);
            // The returned Tabela is the same instance stored in the dictionary, so changing its
            // properties changes what later lookups return.
            return tabela;
        }
    }
}
