/*
 * Source that accounting data is taken from: typed in, customer, supplier, product or service,
 * subgroup or payment method; 0 means not configured.
 */
using System;

namespace Mivorio.Empresarial.Entities.Contabilidade.Enumeradores
{
    [Flags]
    public enum OrigemDadosContabeis
    {
        NaoConfigurado = 0,
        Informado = 0x01,
        Cliente = 0x02,
        Fornecedor = 0x03,
        ProdutoServico = 0x04,
        Subgrupo = 0x05,
        FormaPagamento = 0x06,
    }
}
