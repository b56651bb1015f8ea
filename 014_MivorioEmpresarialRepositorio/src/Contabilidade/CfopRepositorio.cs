/*
 * Repository for Cfop rows on the base repository; ObterTodos loads every row of its Tabela into a
 * list with no filter.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class CfopRepositorio : AbstractRepositorio<Cfop>, ICfopRepositorio
    {
        public CfopRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public List<Cfop> ObterTodos()
        {
            return Tabela.ToList();
        }
    }
}
