/*
 * Pairs an invoice's company, branch, entry, issue date, entity code and origin with a
 * ReceituarioGerado table row. It holds data only.
 */
using System;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.Utilitarios.Enums;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterReceituariosIntegracaoNotaFiscal
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        public DateTime? DataEmissao { get; set; }
        public int CodigoEntidade { get; set; }
        public EOrigemNotaFiscalIntegracaoReceituario Origem { get; set; }
        public ReceituarioGerado Receituario { get; set; }
    }
}
