/*
 * Encodes a client service message as one protobuf field whose number records which of fifty
 * concrete types it is. Write tests obj against each type in a fixed chain of nested else
 * branches. The first match writes a length-delimited header, opens a sub-item on dest, passes the
 * cast object to Write so the call binds to that type's overload, then closes the sub-item. The
 * only shared state is dest's output and nesting, which each branch restores. Numbers fall in
 * groups: 1 and 2 for common types, 25906 to 25955 for data objects, 91237 upward for requests and
 * 65536 higher for responses.
 */
using System;
using ProtoBuf;

public sealed partial class ClientSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Writes one service message as a single length-delimited field whose field number names its
	/// concrete type, so the reader can pick the right type from the number alone. The checks run
	/// in order and the first `is` match wins. If a listed type ever derives from another listed
	/// type, the derived check must come before its base; otherwise it is written under the base's
	/// number and read back as the base. A null obj matches no branch and reaches obj.GetType() at
	/// the end, which throws NullReferenceException, so callers must not pass null. A type that is
	/// not listed throws through ThrowUnexpectedSubtype instead of being written without a header.
	/// </summary>
	private static void Write(TeltaTro.Common.ServiceCommunication.ISerializableMessage obj,ProtoBuf.ProtoWriter dest) {
		// All branch locals are declared but only the one whose type matched is assigned. token is
		// shared by every branch because exactly one branch runs per call.
		TeltaTro.Common.ServiceError serviceError;
		// C# accepts this declaration without a value only because, in every branch, the read of
		// token by EndSubItem follows its assignment from StartSubItem. Moving EndSubItem above
		// StartSubItem, or into a branch without its own StartSubItem, stops the method from
		// compiling instead of failing at run time.
		ProtoBuf.SubItemToken token;
		// Field numbers 1 and 2 cover the shared error and response types. Small numbers keep the
		// header to one byte: (1 << 3) | 2 = 10, which fits in a single varint byte. 2 is the
		// length-delimited wire type that WireType.String stands for.
		if(obj is TeltaTro.Common.ServiceError) {
			// The cast is needed for the call below to bind at compile time to the overload for
			// the concrete type. Passing obj as the interface type would select this same method
			// again and recurse without end.
			serviceError = (TeltaTro.Common.ServiceError)obj;
			// WireType.String must stay, because StartSubItem writes a length prefix and the
			// reader only expects one after a length-delimited header. Any other wire type here
			// would make the following bytes unreadable.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,dest);
			// StartSubItem reserves room for the length of the nested message, and EndSubItem
			// fills it in once the body is written. The pair must always be balanced with the same
			// token. Leaving one open, or closing with a token from another call, leaves the
			// writer's nesting state wrong for everything written afterwards.
			token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
			// Field numbers inside the sub-item start over, so the numbers used by the
			// ServiceError body cannot clash with the outer 1, 2, 259xx, request or response
			// numbers written by this method. Everything this call writes falls between the
			// reserved length and EndSubItem. That is what lets a protobuf reader skip the whole
			// body by its length when it does not know field 1.
			Write(serviceError,dest);
			// EndSubItem counts the bytes written since StartSubItem and records that count as the
			// length. With a 5 byte body the output is 0x0A for the header, 0x05 for the length
			// and then the 5 body bytes, 7 bytes in all. No try or finally surrounds the body
			// write, so if it throws, this line is skipped and dest is left with the sub-item
			// still open.
			ProtoBuf.ProtoWriter.EndSubItem(token,dest);
		} else {
			// Each type is tested only inside the else of every earlier test, so the chain is a
			// strict priority order of fifty checks. A BroadcastToGroupResponse, the last listed,
			// is written only after forty-nine failed tests, and an unlisted type fails all fifty
			// before it reaches the throw at the end. A type listed twice would only ever take the
			// first of its branches.
			TeltaTro.Common.ServiceCommunication.ServiceResponse serviceResponse;
			// ServiceResponse is checked only after ServiceError. A type that is both would be
			// written as an error.
			if(obj is TeltaTro.Common.ServiceCommunication.ServiceResponse) {
				// This cast cannot throw InvalidCastException, because the is test just above
				// matched the same type on the same unchanged obj. Every branch below keeps the
				// same pairing of test then cast.
				serviceResponse = (TeltaTro.Common.ServiceCommunication.ServiceResponse)obj;
				// The header here is (2 << 3) | 2 = 18, one varint byte. Every field number up to
				// 15 stays at one byte, since (15 << 3) | 2 = 122. From 16 on it needs two, since
				// (16 << 3) | 2 = 130 is above 127.
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,dest);
				// StartSubItem comes after the header because the length it reserves must sit
				// directly between the header and the body. Calling it before WriteFieldHeader
				// would put the header inside the counted region, and the outer level would no
				// longer see a header followed by a length.
				token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
				// The overload used for the body is chosen at compile time from the static type of
				// serviceResponse, not from the runtime type of obj. A subclass of ServiceResponse
				// that reaches this branch is therefore written with the ServiceResponse overload.
				Write(serviceResponse,dest);
				// This closes the sub-item opened just above, using the token it returned. After
				// it, dest is back at the nesting depth it had on entry, so the caller can go on
				// writing fields at its own level.
				ProtoBuf.ProtoWriter.EndSubItem(token,dest);
			} else {
				TeltaTro.ChatAndFriends.Client.DTOs.User user;
				// User, Group and GroupDataEntry take 25906, 25907 and 25908 in that order, one
				// apart. Each number maps back to exactly one type, so swapping two of them would
				// make data written by this code decode as the other type wherever the old mapping
				// is still used.
				if(obj is TeltaTro.ChatAndFriends.Client.DTOs.User) {
					// A subclass of User that is not listed also passes this test. It is written
					// under 25906, the same number as a plain User, instead of reaching the throw
					// at the end.
					user = (TeltaTro.ChatAndFriends.Client.DTOs.User)obj;
					// The 259xx numbers are for the data objects users, groups and group data
					// entries. The header is larger than for fields 1 and 2: (25906 << 3) | 2 =
					// 207250, which is above 16383 and so takes three varint bytes.
					ProtoBuf.ProtoWriter.WriteFieldHeader(25906,ProtoBuf.WireType.String,dest);
					// The header just written, 207250, goes out as the three bytes 0x92, 0xD3,
					// 0x0C: low seven bits first, 18 + 83 × 128 + 12 × 16384 = 207250, with the
					// top bit set on every byte but the last.
					token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
					Write(user,dest);
					ProtoBuf.ProtoWriter.EndSubItem(token,dest);
				} else {
					TeltaTro.ChatAndFriends.Client.DTOs.Group group;
					if(obj is TeltaTro.ChatAndFriends.Client.DTOs.Group) {
						group = (TeltaTro.ChatAndFriends.Client.DTOs.Group)obj;
						// Group's header is (25907 << 3) | 2 = 207258, three varint bytes like
						// every header in the 259xx group.
						ProtoBuf.ProtoWriter.WriteFieldHeader(25907,ProtoBuf.WireType.String,dest);
						token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
						Write(group,dest);
						ProtoBuf.ProtoWriter.EndSubItem(token,dest);
					} else {
						TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry groupDataEntry;
						if(obj is TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry) {
							groupDataEntry = (TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry)obj;
							// GroupDataEntry uses 25908, with header (25908 << 3) | 2 = 207266. No
							// branch of this method writes 25909; 25955 below is not part of the
							// consecutive run.
							ProtoBuf.ProtoWriter.WriteFieldHeader(25908,ProtoBuf.WireType.String,dest);
							token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
							Write(groupDataEntry,dest);
							ProtoBuf.ProtoWriter.EndSubItem(token,dest);
						} else {
							TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters messageEventParameters;
							// MessageEventParameters is the only 259xx type outside the 25906 to
							// 25908 run, and its header is (25955 << 3) | 2 = 207642.
							if(obj is TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters) {
								messageEventParameters = (TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters)obj;
								// 25955 is apart from the 25906 to 25908 run. It must not be
								// reused for another type while this writer or its reader still
								// maps it here.
								ProtoBuf.ProtoWriter.WriteFieldHeader(25955,ProtoBuf.WireType.String,dest);
								token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
								Write(messageEventParameters,dest);
								ProtoBuf.ProtoWriter.EndSubItem(token,dest);
							} else {
								TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest loginWithCredentialsRequest;
								if(obj is TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest) {
									// The login request is the only AccountSystem type among the
									// requests. It sits 256 below the chat and friends run: 91493
									// - 91237 = 256. Its response keeps the same gap on the
									// response side: 157029 - 156773 = 256.
									loginWithCredentialsRequest = (TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest)obj;
									// Request numbers start here. Each response below sits exactly
									// 65536 higher than its request: 91237 + 65536 = 156773 for
									// the login pair, and 91493 + 65536 = 157029 for the connect
									// pair. Keep that offset when adding a pair so the two lists
									// stay aligned.
									ProtoBuf.ProtoWriter.WriteFieldHeader(91237,ProtoBuf.WireType.String,dest);
									// The header is (91237 << 3) | 2 = 729898, three varint bytes.
									// Every request and response number in this method stays at
									// three bytes. Any field number up to 262143 gives a header no
									// larger than (262143 << 3) | 2 = 2097146, below the three
									// byte limit of 2097151.
									token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
									Write(loginWithCredentialsRequest,dest);
									// Once this EndSubItem returns, the length for field 91237 is
									// fixed. Its varint is one byte for a body under 128 bytes and
									// two bytes up to 16383. The whole field therefore costs 3 + 1
									// + n bytes for a body of n bytes below 128.
									ProtoBuf.ProtoWriter.EndSubItem(token,dest);
								} else {
									TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest connectRequest;
									// ConnectRequest is the first of twenty-one chat and friends
									// requests. With 91497 skipped, they cover the twenty-two
									// numbers from 91493 to 91514 less one.
									if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest) {
										connectRequest = (TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest)obj;
										// The chat and friends requests number up from 91493 in
										// steps of one. Their order here matches their numeric
										// order, but only the numbers matter on the wire, not the
										// order of the checks.
										ProtoBuf.ProtoWriter.WriteFieldHeader(91493,ProtoBuf.WireType.String,dest);
										token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
										Write(connectRequest,dest);
										ProtoBuf.ProtoWriter.EndSubItem(token,dest);
									} else {
										TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest joinChannelRequest;
										if(obj is TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest) {
											joinChannelRequest = (TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest)obj;
											// JoinChannelRequest is 91494, so its response must be
											// 91494 + 65536 = 157030, which is the number written
											// in the JoinChannelResponse branch.
											ProtoBuf.ProtoWriter.WriteFieldHeader(91494,ProtoBuf.WireType.String,dest);
											token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
											Write(joinChannelRequest,dest);
											ProtoBuf.ProtoWriter.EndSubItem(token,dest);
										} else {
											TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest sendMessageToChannelRequest;
											if(obj is TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest) {
												sendMessageToChannelRequest = (TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest)obj;
												// SendMessageToChannelRequest is 91495 and pairs
												// with the SendMessageToChannelResponse branch:
												// 91495 + 65536 = 157031.
												ProtoBuf.ProtoWriter.WriteFieldHeader(91495,ProtoBuf.WireType.String,dest);
												token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
												Write(sendMessageToChannelRequest,dest);
												ProtoBuf.ProtoWriter.EndSubItem(token,dest);
											} else {
												TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest getChannelParticipantsRequest;
												if(obj is TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest) {
													getChannelParticipantsRequest = (TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest)obj;
													// 91496 is the last number before the skipped 91497.
													// Its response is 91496 + 65536 = 157032, the last
													// response before the skipped 157033.
													ProtoBuf.ProtoWriter.WriteFieldHeader(91496,ProtoBuf.WireType.String,dest);
													token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
													Write(getChannelParticipantsRequest,dest);
													ProtoBuf.ProtoWriter.EndSubItem(token,dest);
												} else {
													TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest disconnectRequest;
													// Neither 91497 nor 157033 is written by any branch
													// of this method. Giving one of them to a new type
													// would also need the other to keep the 65536
													// pairing.
													if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest) {
														disconnectRequest = (TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest)obj;
														// The run skips 91497 and goes from 91496 to 91498.
														// The matching response also skips, from 157032 to
														// 157034, so the 65536 offset still holds: 91498 +
														// 65536 = 157034.
														ProtoBuf.ProtoWriter.WriteFieldHeader(91498,ProtoBuf.WireType.String,dest);
														token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
														Write(disconnectRequest,dest);
														ProtoBuf.ProtoWriter.EndSubItem(token,dest);
													} else {
														TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest leaveChannelRequest;
														if(obj is TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest) {
															leaveChannelRequest = (TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest)obj;
															// Field numbers must stay unique across every branch
															// of this method. If two types shared a number, the
															// reader could not tell them apart and would build
															// the wrong type.
															ProtoBuf.ProtoWriter.WriteFieldHeader(91499,ProtoBuf.WireType.String,dest);
															token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
															Write(leaveChannelRequest,dest);
															ProtoBuf.ProtoWriter.EndSubItem(token,dest);
														} else {
															TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest listFriendsRequest;
															if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest) {
																listFriendsRequest = (TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest)obj;
																// ListFriendsRequest, AddFriendRequest and
																// RemoveFriendRequest take 91500, 91501 and 91502.
																// Their responses take 157036, 157037 and 157038,
																// each 65536 higher.
																ProtoBuf.ProtoWriter.WriteFieldHeader(91500,ProtoBuf.WireType.String,dest);
																token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																Write(listFriendsRequest,dest);
																ProtoBuf.ProtoWriter.EndSubItem(token,dest);
															} else {
																TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest addFriendRequest;
																if(obj is TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest) {
																	addFriendRequest = (TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest)obj;
																	ProtoBuf.ProtoWriter.WriteFieldHeader(91501,ProtoBuf.WireType.String,dest);
																	token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																	Write(addFriendRequest,dest);
																	ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																} else {
																	TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest removeFriendRequest;
																	if(obj is TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest) {
																		removeFriendRequest = (TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest)obj;
																		ProtoBuf.ProtoWriter.WriteFieldHeader(91502,ProtoBuf.WireType.String,dest);
																		token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																		Write(removeFriendRequest,dest);
																		ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																	} else {
																		TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest createGroupRequest;
																		if(obj is TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest) {
																			createGroupRequest = (TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest)obj;
																			// CreateGroupRequest starts the group requests at
																			// 91503. The response side starts them at 91503 +
																			// 65536 = 157039.
																			ProtoBuf.ProtoWriter.WriteFieldHeader(91503,ProtoBuf.WireType.String,dest);
																			token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																			Write(createGroupRequest,dest);
																			ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																		} else {
																			TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest removeGroupMemberRequest;
																			if(obj is TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest) {
																				removeGroupMemberRequest = (TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest)obj;
																				// RemoveGroupMemberRequest at 91504 and
																				// ListGroupMembersRequest at 91505 pair with 157040
																				// and 157041.
																				ProtoBuf.ProtoWriter.WriteFieldHeader(91504,ProtoBuf.WireType.String,dest);
																				token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																				Write(removeGroupMemberRequest,dest);
																				ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																			} else {
																				TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest listGroupMembersRequest;
																				if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest) {
																					listGroupMembersRequest = (TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest)obj;
																					ProtoBuf.ProtoWriter.WriteFieldHeader(91505,ProtoBuf.WireType.String,dest);
																					token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																					Write(listGroupMembersRequest,dest);
																					ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																				} else {
																					TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest inviteToGroupRequest;
																					if(obj is TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest) {
																						inviteToGroupRequest = (TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest)obj;
																						// The three invitation requests, invite, accept and
																						// decline, take 91506 to 91508 in the same order as
																						// their responses at 157042 to 157044.
																						ProtoBuf.ProtoWriter.WriteFieldHeader(91506,ProtoBuf.WireType.String,dest);
																						token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																						Write(inviteToGroupRequest,dest);
																						ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																					} else {
																						TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest acceptInvitationRequest;
																						if(obj is TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest) {
																							acceptInvitationRequest = (TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest)obj;
																							// AcceptInvitationRequest at 91507 and
																							// DeclineInvitationRequest at 91508 must keep their
																							// distinct numbers. Under the number to type mapping
																							// that the header relies on, swapping them would
																							// turn an accept into a decline on the receiving
																							// side.
																							ProtoBuf.ProtoWriter.WriteFieldHeader(91507,ProtoBuf.WireType.String,dest);
																							token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																							Write(acceptInvitationRequest,dest);
																							ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																						} else {
																							TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest declineInvitationRequest;
																							if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest) {
																								declineInvitationRequest = (TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest)obj;
																								ProtoBuf.ProtoWriter.WriteFieldHeader(91508,ProtoBuf.WireType.String,dest);
																								token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																								Write(declineInvitationRequest,dest);
																								ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																							} else {
																								TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest listGroupsRequest;
																								if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest) {
																									listGroupsRequest = (TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest)obj;
																									// ListGroupsRequest at 91509 pairs with
																									// ListGroupsResponse at 157045, and
																									// PushInvitationsRequest at 91510 pairs with 157046.
																									ProtoBuf.ProtoWriter.WriteFieldHeader(91509,ProtoBuf.WireType.String,dest);
																									token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																									Write(listGroupsRequest,dest);
																									ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																								} else {
																									TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest pushInvitationsRequest;
																									if(obj is TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest) {
																										pushInvitationsRequest = (TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest)obj;
																										ProtoBuf.ProtoWriter.WriteFieldHeader(91510,ProtoBuf.WireType.String,dest);
																										token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																										Write(pushInvitationsRequest,dest);
																										ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																									} else {
																										TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest getGroupDataRequest;
																										if(obj is TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest) {
																											getGroupDataRequest = (TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest)obj;
																											ProtoBuf.ProtoWriter.WriteFieldHeader(91511,ProtoBuf.WireType.String,dest);
																											token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																											Write(getGroupDataRequest,dest);
																											ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																										} else {
																											TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest setGroupDataRequest;
																											if(obj is TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest) {
																												setGroupDataRequest = (TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest)obj;
																												// Set, get and delete of group data use 91511 to
																												// 91513 as requests and 157047 to 157049 as
																												// responses, again 65536 apart. For example, 91512 +
																												// 65536 = 157048.
																												ProtoBuf.ProtoWriter.WriteFieldHeader(91512,ProtoBuf.WireType.String,dest);
																												token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																												Write(setGroupDataRequest,dest);
																												ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																											} else {
																												TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest deleteGroupDataRequest;
																												if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest) {
																													deleteGroupDataRequest = (TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest)obj;
																													// DeleteGroupDataRequest at 91513 pairs with 91513 +
																													// 65536 = 157049.
																													ProtoBuf.ProtoWriter.WriteFieldHeader(91513,ProtoBuf.WireType.String,dest);
																													token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																													Write(deleteGroupDataRequest,dest);
																													ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																												} else {
																													TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest broadcastToGroupRequest;
																													if(obj is TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest) {
																														broadcastToGroupRequest = (TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest)obj;
																														// 91514 is the last request number. A new request
																														// type needs a number not used anywhere in this
																														// method, along with a matching branch in the
																														// reader.
																														ProtoBuf.ProtoWriter.WriteFieldHeader(91514,ProtoBuf.WireType.String,dest);
																														token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																														// A request added after this one at 91515 would need
																														// its response at 91515 + 65536 = 157051 to keep the
																														// offset between the two lists.
																														Write(broadcastToGroupRequest,dest);
																														ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																													} else {
																														TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse loginWithCredentialsResponse;
																														// Responses are tested only after all twenty-two
																														// requests have failed, so a login response is
																														// reached after twenty-eight failed tests. Its
																														// position changes only how many tests run, not the
																														// number written, unless one listed type derives
																														// from another.
																														if(obj is TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse) {
																															loginWithCredentialsResponse = (TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse)obj;
																															// Response numbers start here. 156773 lies below
																															// 536870911, the largest field number protobuf
																															// allows. Its header is (156773 << 3) | 2 = 1254186,
																															// which still fits in three varint bytes because
																															// that limit is 2097151.
																															ProtoBuf.ProtoWriter.WriteFieldHeader(156773,ProtoBuf.WireType.String,dest);
																															// At this level the login response and request are
																															// told apart only by their headers: 1254186 here
																															// against 729898 for field 91237. The sub-item that
																															// follows is framed the same way for both.
																															token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																															Write(loginWithCredentialsResponse,dest);
																															ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																														} else {
																															TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse connectResponse;
																															if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse) {
																																connectResponse = (TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse)obj;
																																// The chat and friends responses run from 157029 to
																																// 157050, each one the request number plus 65536.
																																// Renumbering any of them breaks decoding by peers
																																// that still use the old number.
																																ProtoBuf.ProtoWriter.WriteFieldHeader(157029,ProtoBuf.WireType.String,dest);
																																token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																Write(connectResponse,dest);
																																ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																															} else {
																																TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse joinChannelResponse;
																																// The response checks follow the request checks in
																																// the same order. The nth chat and friends response
																																// branch therefore answers the nth chat and friends
																																// request branch, which makes a missing or
																																// misnumbered pair easy to spot when both halves are
																																// extended at matching positions.
																																if(obj is TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse) {
																																	joinChannelResponse = (TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse)obj;
																																	ProtoBuf.ProtoWriter.WriteFieldHeader(157030,ProtoBuf.WireType.String,dest);
																																	token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																	Write(joinChannelResponse,dest);
																																	ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																} else {
																																	TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse sendMessageToChannelResponse;
																																	if(obj is TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse) {
																																		sendMessageToChannelResponse = (TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse)obj;
																																		ProtoBuf.ProtoWriter.WriteFieldHeader(157031,ProtoBuf.WireType.String,dest);
																																		token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																		Write(sendMessageToChannelResponse,dest);
																																		ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																	} else {
																																		TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse getChannelParticipantsResponse;
																																		if(obj is TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse) {
																																			getChannelParticipantsResponse = (TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse)obj;
																																			ProtoBuf.ProtoWriter.WriteFieldHeader(157032,ProtoBuf.WireType.String,dest);
																																			token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																			Write(getChannelParticipantsResponse,dest);
																																			ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																		} else {
																																			TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse disconnectResponse;
																																			if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse) {
																																				disconnectResponse = (TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse)obj;
																																				// 157034 pairs with DisconnectRequest at 91498. The
																																				// gap at 157033 follows the gap at 91497 on the
																																				// request side.
																																				ProtoBuf.ProtoWriter.WriteFieldHeader(157034,ProtoBuf.WireType.String,dest);
																																				token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																				Write(disconnectResponse,dest);
																																				ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																			} else {
																																				TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse leaveChannelResponse;
																																				if(obj is TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse) {
																																					leaveChannelResponse = (TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse)obj;
																																					// LeaveChannelResponse resumes consecutive numbering
																																					// after the gap: 157035 - 65536 = 91499, the
																																					// LeaveChannelRequest number.
																																					ProtoBuf.ProtoWriter.WriteFieldHeader(157035,ProtoBuf.WireType.String,dest);
																																					token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																					Write(leaveChannelResponse,dest);
																																					ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																				} else {
																																					TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse listFriendsResponse;
																																					if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse) {
																																						listFriendsResponse = (TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse)obj;
																																						ProtoBuf.ProtoWriter.WriteFieldHeader(157036,ProtoBuf.WireType.String,dest);
																																						token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																						Write(listFriendsResponse,dest);
																																						ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																					} else {
																																						TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse addFriendResponse;
																																						if(obj is TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse) {
																																							addFriendResponse = (TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse)obj;
																																							ProtoBuf.ProtoWriter.WriteFieldHeader(157037,ProtoBuf.WireType.String,dest);
																																							token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																							Write(addFriendResponse,dest);
																																							ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																						} else {
																																							TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse removeFriendResponse;
																																							if(obj is TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse) {
																																								removeFriendResponse = (TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse)obj;
																																								ProtoBuf.ProtoWriter.WriteFieldHeader(157038,ProtoBuf.WireType.String,dest);
																																								token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																								Write(removeFriendResponse,dest);
																																								ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																							} else {
																																								TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse createGroupResponse;
																																								if(obj is TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse) {
																																									createGroupResponse = (TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse)obj;
																																									ProtoBuf.ProtoWriter.WriteFieldHeader(157039,ProtoBuf.WireType.String,dest);
																																									token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																									Write(createGroupResponse,dest);
																																									ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																								} else {
																																									TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse removeGroupMemberResponse;
																																									if(obj is TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse) {
																																										removeGroupMemberResponse = (TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse)obj;
																																										ProtoBuf.ProtoWriter.WriteFieldHeader(157040,ProtoBuf.WireType.String,dest);
																																										token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																										Write(removeGroupMemberResponse,dest);
																																										ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																									} else {
																																										TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse listGroupMembersResponse;
																																										if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse) {
																																											listGroupMembersResponse = (TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse)obj;
																																											ProtoBuf.ProtoWriter.WriteFieldHeader(157041,ProtoBuf.WireType.String,dest);
																																											token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																											Write(listGroupMembersResponse,dest);
																																											ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																										} else {
																																											TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse inviteToGroupResponse;
																																											if(obj is TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse) {
																																												inviteToGroupResponse = (TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse)obj;
																																												// The header for 157042 is (157042 << 3) | 2 =
																																												// 1256338, still three varint bytes.
																																												ProtoBuf.ProtoWriter.WriteFieldHeader(157042,ProtoBuf.WireType.String,dest);
																																												token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																												Write(inviteToGroupResponse,dest);
																																												ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																											} else {
																																												TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse acceptInvitationResponse;
																																												if(obj is TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse) {
																																													acceptInvitationResponse = (TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse)obj;
																																													ProtoBuf.ProtoWriter.WriteFieldHeader(157043,ProtoBuf.WireType.String,dest);
																																													token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																													Write(acceptInvitationResponse,dest);
																																													ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																												} else {
																																													TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse declineInvitationResponse;
																																													if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse) {
																																														declineInvitationResponse = (TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse)obj;
																																														// DeclineInvitationResponse at 157044 closes the
																																														// invitation triple: 157044 - 65536 = 91508.
																																														ProtoBuf.ProtoWriter.WriteFieldHeader(157044,ProtoBuf.WireType.String,dest);
																																														token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																														Write(declineInvitationResponse,dest);
																																														ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																													} else {
																																														TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse listGroupsResponse;
																																														if(obj is TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse) {
																																															listGroupsResponse = (TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse)obj;
																																															ProtoBuf.ProtoWriter.WriteFieldHeader(157045,ProtoBuf.WireType.String,dest);
																																															token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																															Write(listGroupsResponse,dest);
																																															ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																														} else {
																																															TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse pushInvitationsResponse;
																																															// PushInvitationsResponse at 157046 pairs with
																																															// 91510. Like its request, it sits between the list
																																															// groups type and the group data triple.
																																															if(obj is TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse) {
																																																pushInvitationsResponse = (TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse)obj;
																																																ProtoBuf.ProtoWriter.WriteFieldHeader(157046,ProtoBuf.WireType.String,dest);
																																																token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																																Write(pushInvitationsResponse,dest);
																																																ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																															} else {
																																																TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse getGroupDataResponse;
																																																if(obj is TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse) {
																																																	getGroupDataResponse = (TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse)obj;
																																																	// GetGroupDataResponse at 157047 begins the group
																																																	// data triple on the response side. The check order
																																																	// of get, set and delete matches the field order
																																																	// 157047, 157048 and 157049.
																																																	ProtoBuf.ProtoWriter.WriteFieldHeader(157047,ProtoBuf.WireType.String,dest);
																																																	token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																																	Write(getGroupDataResponse,dest);
																																																	ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																																} else {
																																																	TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse setGroupDataResponse;
																																																	if(obj is TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse) {
																																																		setGroupDataResponse = (TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse)obj;
																																																		ProtoBuf.ProtoWriter.WriteFieldHeader(157048,ProtoBuf.WireType.String,dest);
																																																		token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																																		// SetGroupDataResponse uses 157048, with header
																																																		// (157048 << 3) | 2 = 1256386.
																																																		Write(setGroupDataResponse,dest);
																																																		ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																																	} else {
																																																		TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse deleteGroupDataResponse;
																																																		if(obj is TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse) {
																																																			deleteGroupDataResponse = (TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse)obj;
																																																			ProtoBuf.ProtoWriter.WriteFieldHeader(157049,ProtoBuf.WireType.String,dest);
																																																			token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																																			Write(deleteGroupDataResponse,dest);
																																																			ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																																		} else {
																																																			TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse broadcastToGroupResponse;
																																																			// An object that fails this last test has matched
																																																			// none of the fifty types. For it the else below
																																																			// calls obj.GetType(), which for any non-null object
																																																			// returns its runtime class. That can never equal an
																																																			// interface type, so the throw always runs.
																																																			if(obj is TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse) {
																																																				broadcastToGroupResponse = (TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse)obj;
																																																				// This is the last known type. Anything not matched
																																																				// by now falls to the check below and throws, so a
																																																				// new message type must get its own branch before it
																																																				// can be sent.
																																																				ProtoBuf.ProtoWriter.WriteFieldHeader(157050,ProtoBuf.WireType.String,dest);
																																																				// 157050 is the highest number this method writes.
																																																				// Its header is (157050 << 3) | 2 = 1256402, below
																																																				// the three byte limit of 2097151.
																																																				token = ProtoBuf.ProtoWriter.StartSubItem(null,dest);
																																																				Write(broadcastToGroupResponse,dest);
																																																				// After this EndSubItem the method returns without
																																																				// writing anything else. One call therefore emits
																																																				// exactly one header, one length and one body,
																																																				// whichever branch matched.
																																																				ProtoBuf.ProtoWriter.EndSubItem(token,dest);
																																																			} else
																																																			if(obj.GetType() != typeof(TeltaTro.Common.ServiceCommunication.ISerializableMessage))
																																																				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TeltaTro.Common.ServiceCommunication.ISerializableMessage),obj.GetType());
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
