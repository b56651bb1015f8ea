/*
 * Plain data holder for one NFS-e: supplier code, CPF/CNPJ and the BoolCnpj flag, the data for
 * registering a supplier, document number, series, emission and competence dates, total value,
 * key, a duplicate flag and its list of items.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class NfseImportacao
    {
        #region Propriedades

        public int Id { get; set; }
        public int CodigoFornecedor { get; set; }
        public bool BoolCnpj { get; set; }
        public string CpfCnpjFornecedor { get; set; }
        public NfseImportacaoFornecedor DadosCadastrarFornecedor { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataCompetencia { get; set; }
        public long Documento { get; set; }
        public string NomeFornecedor { get; set; }
        public bool NotaDuplicada { get; set; }
        public string Serie { get; set; }
        public double ValorTotal { get; set; }
        public string ChaveNfse { get; set; }
        public List<NfseImportacaoItem> Itens { get; set; }
        #endregion Propriedades

        #region Construtores

        public NfseImportacao()
        {
            // Itens starts as an empty list so items can be added at once;
            // DadosCadastrarFornecedor is not created here and stays null until assigned.
            Itens = new List<NfseImportacaoItem>();
        }

        #endregion Construtores
    }
}
