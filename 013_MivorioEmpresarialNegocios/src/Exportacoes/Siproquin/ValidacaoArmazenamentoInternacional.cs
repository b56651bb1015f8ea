/*
 * Classifies who carries and who stores the goods of one invoice entry, and writes the chosen code
 * back through the repository. The constructor reads three CNPJs once: the branch's, the invoice
 * entity's and the carrier's. The transport methods pick a code by comparing the carrier with the
 * other two, and fall back to repository checks for a foreign entity or an import declaration. The
 * invoice type chooses between the purchase rule and the sale rule; for Ambos the repository's
 * operation type decides.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class ValidacaoArmazenamentoInternacional
    {
        private readonly SiproquinRepositorio _siproquin;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly int _codigoLancamento;
        /// <summary>
        /// These CNPJs are read once in the constructor and never refreshed. An invoice whose
        /// parties change after construction is still judged by the CNPJs read then.
        /// </summary>
        private readonly string _cnpjEntidadeFilial;
        private readonly string _cnpjTransportador;
        private readonly string _cnpjEntidadeNota;
        public readonly TipoArmazenamento tipoArmazenamento;
        private readonly TipoNota _tipoNota;

        /// <summary>
        /// The three lookups use the identifiers assigned just above, so those assignments must
        /// come first. _tipoNota in particular is passed to the note and carrier lookups.
        /// </summary>
        public ValidacaoArmazenamentoInternacional(int codigoLancamento, int codigoEmpresa, int codigoFilial, TipoNota tipo)
        {
            _siproquin = new SiproquinRepositorio();
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoLancamento = codigoLancamento;
            _tipoNota = tipo;

            _cnpjEntidadeFilial = BuscarEntidadeFilial();
            _cnpjEntidadeNota = BuscarEntidadeNota();
            _cnpjTransportador = BuscarTransportador();
        }

        /// <summary>
        /// True when the repository count for the operation is above zero, using the invoice type
        /// given at construction.
        /// </summary>
        private bool VerificarExiteTipoMovimentacaoNacional(string operacao)
        {
            return _siproquin.BuscarMovimentacaoNaturezaNascional(_codigoLancamento, _codigoFilial, _codigoEmpresa, operacao, _tipoNota) > 0;
        }

        /// <summary>
        /// Same test as the national check, but it uses the invoice type passed in rather than the
        /// one held by the instance.
        /// </summary>
        private bool VerificarExiteTipoMovimentacaoOutras(string operacao, TipoNota tipoNota)
        {
            return _siproquin.BuscarMovimentacaoNaturezaOutras(_codigoLancamento, _codigoFilial, _codigoEmpresa, operacao, tipoNota) > 0; 
        }

        private bool VerificarEntidadeEstrangeira(int codigoEntidade)
        {
            return _siproquin.BuscarEntidadeEstrangeira(codigoEntidade) > 0;
        }

        /// <summary>
        /// Callers treat the value 1 as a purchase, and any other value takes the sale path.
        /// </summary>
        private int BuscarTipoOperacao()
        {
            return _siproquin.BuscarTipoOperacao(_codigoLancamento, _codigoFilial, _codigoEmpresa);
        }

        private string BuscarEntidadeFilial()
        {
            return _siproquin.BuscarCNPJEntidadeFilial(_codigoFilial, _codigoEmpresa);
        }

        private string BuscarEntidadeNota()
        {
            return _siproquin.BuscarCNPJEntidadeNota(_codigoLancamento, _codigoFilial, _codigoEmpresa, _tipoNota);
        }

        private string BuscarTransportador()
        {
           return _siproquin.BuscarCNPJTransportador(_codigoLancamento, _codigoFilial, _codigoEmpresa, _tipoNota);
        }

        public bool VerificarExisteEnderecosEntregaVinculadosEntidade(int codigoEntidade)
        {
            return _siproquin.BuscarQuantidadeEnderecosEntrega(codigoEntidade) > 0;
        }

        private bool VerificarExisteDeclaracaoImportacao()
        {
            return _siproquin.BuscarQuantidadeDeclaracaoImportacao(_codigoLancamento, _codigoFilial, _codigoEmpresa) > 0;
        }
        
        /// <summary>
        /// Returns the repository's comparison result as a number.
        /// AlterarArmazenamentoInternacional gives meaning only to 1 and 7, and every other value
        /// takes its default branch.
        /// </summary>
        public int CompararCNPJArmazenamento()
        {
            return _siproquin.BuscarCNPJArmazenamento(_codigoLancamento, _codigoEmpresa, _codigoFilial);
        }

        public bool VerificarExisteItensNota()
        {
            return _siproquin.BuscarQuantidadeItensNota(_codigoLancamento, _tipoNota) > 0;
        }

        #region Alteração Transportador Nacional
        /// <summary>
        /// The checks run in order and the first match wins: a carrier equal to the invoice entity
        /// gets 8, one equal to the branch gets 7, and any other gets 3. If the invoice entity and
        /// the branch share a CNPJ, the invoice-entity branch is taken. Strings compare by value,
        /// so two null CNPJs also count as a match.
        /// </summary>
        public void AlterarTransportadorNacionalCompra()
        {
            if (_cnpjTransportador == _cnpjEntidadeNota)
            {
                //Transportador é a mesma entidade do fornecedor
                _siproquin.AlterarDadosTransportadorInternacional(8, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                //Transportador é a mesma entidade da Filial dona da empresa
                _siproquin.AlterarDadosTransportadorInternacional(7, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            // Qualquer outro caso o transportador é uma terceirizada
            _siproquin.AlterarDadosTransportadorInternacional(3, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
        }

        /// <summary>
        /// Mirrors the purchase rule with the first two codes swapped: a carrier equal to the
        /// invoice entity gets 7, one equal to the branch gets 8, and any other gets 3.
        /// </summary>
        public void AlterarTransportadorNacionalVenda()
        {           
            if (_cnpjTransportador == _cnpjEntidadeNota)
            {
                //Transportador é a mesma entidade do Cliente
                _siproquin.AlterarDadosTransportadorInternacional(7, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                //Transportador é a mesma entidade da Filial dona da empresa
                _siproquin.AlterarDadosTransportadorInternacional(8, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            // Qualquer outro caso o transportador é uma terceirizada
            _siproquin.AlterarDadosTransportadorInternacional(3, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
        }
        #endregion

        #region Alteração Transportador Internacional
        /// <summary>
        /// A branch carrier gets 2. Otherwise a foreign entity, checked through the repository for
        /// the given entity code, gets 6, and anything else gets 5.
        /// </summary>
        public void AlterarTransportadorInternacionalVenda(int codigoEntidade)
        {
            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional(2, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            if (VerificarEntidadeEstrangeira(codigoEntidade))
            {
                _siproquin.AlterarDadosTransportadorInternacional(6, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            _siproquin.AlterarDadosTransportadorInternacional(5, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
        }

        /// <summary>
        /// Order matters here. A branch carrier gets 1; next, an existing import declaration gives
        /// 5 before the foreign-entity test is reached; a foreign entity gives 8; everything else
        /// gets 3. For example, a foreign supplier whose entry has an import declaration is written
        /// with 5, not 8.
        /// </summary>
        public void AlterarTransportadorInternacionalCompra(int codigoEntidade)
        {
            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional(1, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            if (VerificarExisteDeclaracaoImportacao())
            {
                _siproquin.AlterarDadosTransportadorInternacional(5, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            if (VerificarEntidadeEstrangeira(codigoEntidade))
            {
                _siproquin.AlterarDadosTransportadorInternacional(8, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
                return;
            }

            _siproquin.AlterarDadosTransportadorInternacional(3, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
        }

        /// <summary>
        /// Returns false without writing when no national movement exists for the operation, or
        /// when the invoice type is none of the three handled values. Otherwise it writes the
        /// carrier code and returns true. With Ambos, an operation type of 1 takes the purchase
        /// rule and any other value takes the sale rule.
        /// </summary>
        public bool ValidarTransportadorNacional(string operacao)
        {
            switch (_tipoNota)
            {
                case TipoNota.Entrada:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        AlterarTransportadorNacionalCompra();
                        return true;
                    }
                    break;
                case TipoNota.Saida:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        AlterarTransportadorNacionalVenda();
                        return true;
                    }
                    break;
                case TipoNota.Ambos:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        if (BuscarTipoOperacao() == 1)
                        {
                            AlterarTransportadorNacionalCompra();
                            return true;
                        }

                        AlterarTransportadorNacionalVenda();
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Unlike the national check, this writes without any existence test for the three handled
        /// invoice types. Any other type does nothing.
        /// </summary>
        public void AlterarTransportadorInternacional(int codigoEntidade)
        {
            switch (_tipoNota)
            {
                case TipoNota.Entrada:
                    AlterarTransportadorInternacionalCompra(codigoEntidade);
                    break;
                case TipoNota.Saida:
                    AlterarTransportadorInternacionalVenda(codigoEntidade);
                    break;
                case TipoNota.Ambos:
                    if (BuscarTipoOperacao() == 1)
                    {
                        AlterarTransportadorInternacionalCompra(codigoEntidade);
                    }
                    else
                    {
                        AlterarTransportadorInternacionalVenda(codigoEntidade);
                    }
                    break;
            }
        }
        #endregion

        #region Alteração Armazenamento
        /// <summary>
        /// Maps the comparison result to a storage code and to the returned responsible party: 1
        /// writes 1, 7 writes 7, and any other result writes 3. Every branch passes the text NULL
        /// as the delivery address.
        /// </summary>
        public ResponsavelTransporte AlterarArmazenamentoInternacional()
        {
            switch (CompararCNPJArmazenamento())
            {
                case 1:
                    _siproquin.AlterarDadosArmazenamentoInternacional(1, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
                    return ResponsavelTransporte.EmpresaMivorio;
                case 7:
                    _siproquin.AlterarDadosArmazenamentoInternacional(7, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
                    return ResponsavelTransporte.Fornecedor;
            }

            _siproquin.AlterarDadosArmazenamentoInternacional(3, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
            return ResponsavelTransporte.Filial;
        }

        /// <summary>
        /// Always writes code 3, the same as the default storage branch, but with the given
        /// delivery address item in place of the text NULL.
        /// </summary>
        public void InserirDadosEnderecoEntregaInternacional(string itemEnderecoEntrega)
        {
            _siproquin.AlterarDadosArmazenamentoInternacional(3, _codigoLancamento, _codigoEmpresa, _codigoFilial, itemEnderecoEntrega);
        }
        #endregion
    }
}
